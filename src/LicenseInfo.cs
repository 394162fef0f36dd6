/*
 * Serializable holder for a license string, a message and a Status value, exposed through plain
 * get and set properties with no checks.
 */
using System;

namespace PELDEBEX.ServerCluster.Personal
{
    [Serializable]
    public class LicenseInfo
    {
        private string _licenseString;
        private string _message;
        private Status _status;

        public string LicenseString
        {
            get => _licenseString;
            set => _licenseString = value;
        }

        public string Message
        {
            get => _message;
            set => _message = value;
        }

        public Status Status
        {
            get => _status;
            set => _status = value;
        }
    }
}
