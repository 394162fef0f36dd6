/*
 * Declares the server-side licensing calls: requesting a license, checking credentials, checking a
 * serial number and copying a license file. The GetLicense overloads take every registration field
 * positionally.
 */
using System;

namespace PELDEBEX.ServerCluster.Personal
{
    public interface IPortal
    {
        /// <summary>
        /// Most parameters are strings in a fixed order, with address fields before company fields.
        /// The compiler cannot catch two swapped string arguments, so each caller must follow this
        /// exact order.
        /// </summary>
        string GetLicense(bool isNew,
            string firstName, string lastName, string emailAddress, string password,
            int activationCode, int activationCodeFromMacAddress, int activationCodeOld, string serialNumber,
            string address, string city, string province, string countryName,
            string companyName, string position, string tel, string zipCode);

        /// <summary>
        /// This overload is identical to the one above apart from an extra affiliateId inserted
        /// after isNew.
        /// </summary>
        string GetLicense(bool isNew, Guid affiliateId,
            string firstName, string lastName, string emailAddress, string password,
            int activationCode, int activationCodeFromMacAddress, int activationCodeOld, string serialNumber,
            string address, string city, string province, string countryName,
            string companyName, string position, string tel, string zipCode);

        void CopyLicense(string licenseFile);

        VerifyResult Verify(bool isNew, string username, string password);

        bool HasLicense();

        /// <summary>
        /// The two VerifySerialNumber overloads differ in their parameters and in their return
        /// types. Passing only the serial number selects the SingleProductLicenseInfo form.
        /// </summary>
        VerifySerialNumberResult VerifySerialNumber(string serialNumber, int activationCode, string action);

        SingleProductLicenseInfo VerifySerialNumber(string serialNumber);
    }
}
