using System;

namespace PELDEBEX.ServerCluster.Personal
{
    /// <summary>
    /// The customer's request for a licence, posted to the portal as JSON.
    /// </summary>
    [Serializable]
    public class UserRequestInfo
    {
        private bool _isNew;
        /// <summary>
        /// Stays Guid.Empty when the JSON leaves the key out.
        /// </summary>
        private Guid _ownerId;
        private string _firstName;
        private string _lastName;
        private string _emailAddress;
        private string _password;
        /// <summary>
        /// A key left out of the JSON leaves 0 here, which cannot be told apart from a sent 0.
        /// </summary>
        private int _activationCode;
        private int _activationCodeOld;
        private string _serialNumber;
        private string _address;
        private string _city;
        private string _province;
        private string _countryName;
        private string _companyName;
        private string _position;
        private string _telephone;
        private string _zipCode;

        public bool IsNew
        {
            get => _isNew;
            set => _isNew = value;
        }

        public Guid OwnerId
        {
            get => _ownerId;
            set => _ownerId = value;
        }

        public string FirstName
        {
            get => _firstName;
            set => _firstName = value;
        }

        public string LastName
        {
            get => _lastName;
            set => _lastName = value;
        }

        public string EmailAddress
        {
            get => _emailAddress;
            set => _emailAddress = value;
        }

        public string Password
        {
            get => _password;
            set => _password = value;
        }

        public int ActivationCode
        {
            get => _activationCode;
            set => _activationCode = value;
        }

        public int ActivationCodeOld
        {
            get => _activationCodeOld;
            set => _activationCodeOld = value;
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set => _serialNumber = value;
        }

        public string Address
        {
            get => _address;
            set => _address = value;
        }

        public string City
        {
            get => _city;
            set => _city = value;
        }

        public string Province
        {
            get => _province;
            set => _province = value;
        }

        public string CountryName
        {
            get => _countryName;
            set => _countryName = value;
        }

        public string CompanyName
        {
            get => _companyName;
            set => _companyName = value;
        }

        public string Position
        {
            get => _position;
            set => _position = value;
        }

        public string Telephone
        {
            get => _telephone;
            set => _telephone = value;
        }

        public string ZipCode
        {
            get => _zipCode;
            set => _zipCode = value;
        }
    }
}
