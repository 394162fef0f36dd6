/*
 * Talks to the PostureDoc activation web service and manages the license file on disk. Each verify
 * and GetLicense method creates its own PostureDocActivation proxy and copies fields between that
 * service's types and the local request or result types. GetLicense writes the returned license
 * string to a new file under a relative License folder and returns that file's path. CopyLicense
 * then copies the file to PostureDoc.lic in the install folder. GetPostureDocInstallPath finds
 * that folder by scanning the registry's uninstall entries for a DisplayName of PostureDoc, and no
 * state is kept between calls.
 */
using System;
using System.IO;
using Microsoft.Win32;
namespace PELDEBEX.ServerCluster.Personal
{
    public class PostureDocPortal : IPortal
    {
        public PostureDocPortal()
        {
        }

        /// <summary>
        /// Overwrite previous license for upgrade.
        /// 1) new license and no previous license(i.e. install 1.9) --> copy new license
        /// 2) new license and previous license(i.e. upgrade 1.9 license) --> copy new license, overwrite previous license
        /// 3) no new license and previous license(i.e. upgrade 1.9 to 1.9) --> nothing
        /// 4) no license(i.e. cannot create account) --> nothing
        /// </summary>
        /// <param name="licenseFile"></param>
        public void CopyLicense(string licenseFile)
        {
            // When no install folder is found, GetDestinationPath yields just PostureDoc.lic, so
            // the license lands in the current working directory.
            var dest = GetDestinationPath();
            // Clearing attributes such as read-only first lets the overwriting copy below replace
            // an existing license.
            if (File.Exists(dest))
                File.SetAttributes(dest, FileAttributes.Normal);
            // A missing source file is skipped silently, which leaves any existing license in
            // place; otherwise the destination is overwritten.
            if (File.Exists(licenseFile))
                File.Copy(licenseFile, dest, true);
        }

        public bool HasLicense()
        {
            var dest = GetDestinationPath();
            // This only checks that PostureDoc.lic exists at the destination path; the file's
            // content is not examined.
            return File.Exists(dest);
        }

        public VerifySerialNumberResult VerifySerialNumber(string serialNumber, int activationCode, string action)
        {
            // A new service proxy is created per call, and only the fields assigned below are
            // carried over from the service result.
            var p = new PELDEBEX.ServerCluster.Personal.PostureDocActivation.PostureDocActivation();
            var result = p.VerifySerialNumber(serialNumber, activationCode, action);
            var value = new VerifySerialNumberResult();
            value.Successful = result.Successful;
            value.Message = result.Message;
            value.IsNew = result.IsNew;
            value.EmailAddress = result.EmailAddress;
            value.Password = result.Password;
            value.FirstName = result.FirstName;
            value.LastName = result.LastName;
            return value;
        }

        public SingleProductLicenseInfo VerifySerialNumber(string serialNumber)
        {
            var p = new PELDEBEX.ServerCluster.Personal.PostureDocActivation.PostureDocActivation();
            var result = p.GetLicenseInfoWithoutActivate(serialNumber);

            // Expiry is compared with the current UTC time, so an ExpiryDate one second in the
            // past counts as expired and one in the future does not.
            bool isExpired = result.ProductLicense.ExpiryDate < DateTime.UtcNow;
            // Activated means the service reported a Successful status; any other status counts as
            // not activated.
            bool isActivated = result.Status == PELDEBEX.ServerCluster.Personal.PostureDocActivation.Status.Successful;
            int activationCode = result.ProductLicense.ActivationCode;
            // The doc-printer flag is always passed as false for this product.
            bool hasDocPrinterLicense = false;
            string message = result.Message;
            var info = new SingleProductLicenseInfo(isExpired, isActivated, activationCode, hasDocPrinterLicense, message);
            return info;
        }
        public VerifyResult Verify(bool isNew, string emailAddress, string password)
        {
            var p = new PELDEBEX.ServerCluster.Personal.PostureDocActivation.PostureDocActivation();
            // The isNew flag, email and password go to the service unchanged, and the answer is
            // copied into a local VerifyResult.
            var result = p.VerifyUserAccountAndPassword(isNew, emailAddress, password);
            var value = new VerifyResult();
            value.Successful = result.Successful;
            value.Message = result.Message;
            value.FirstName = result.FirstName;
            value.LastName = result.LastName;
            return value;
        }
        public string GetLicense(bool isNew, string firstName, string lastName, string emailAddress,
                                 string password, int activationCode, string serialNumber,
                                 string address, string city, string province, string countryName,
                                 string companyName, string position, string tel, string zipCode)
        {
            var p = new PELDEBEX.ServerCluster.Personal.PostureDocActivation.PostureDocActivation();
            var request = new PELDEBEX.ServerCluster.Personal.PostureDocActivation.UserRequestInfo();
            request.IsNew = isNew;
            request.FirstName = firstName;
            request.LastName = lastName;
            request.EmailAddress = emailAddress;
            request.Password = password;
            request.ActivationCode = activationCode;
            request.SerialNumber = serialNumber;
            request.Address = address;
            request.City = city;
            request.Province = province;
            request.CountryName = countryName;
            request.CompanyName = companyName;
            request.Position = position;
            request.Telephone = tel;
            request.ZipCode = zipCode;

            var response = p.GetLicenseInfo(request);
            // A Failed status becomes an ApplicationException carrying the service message; any
            // other status falls through and the license string is written out.
            if (response.Status == PELDEBEX.ServerCluster.Personal.PostureDocActivation.Status.Failed)
            {
                throw new ApplicationException(response.Message);
            }
            //save LicenseString to a file and return the filePath
            string path = string.Format(@"License{1}{0}{1}VirtualFiling.lic", Guid.NewGuid(), Path.DirectorySeparatorChar);
            string dir = Path.GetDirectoryName(path);
            // CreateDirectory also creates the parent License folder when it is missing.
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            // CreateText creates or truncates the file and writes UTF-8 text, and disposing the
            // writer flushes it before the path is returned.
            using (StreamWriter sw = File.CreateText(path))
            {
                sw.Write(response.LicenseString);
            }

            return path;
        }

        /// <summary>
        /// This matches the overload above, but also sends the affiliate GUID as the request's
        /// OwnerId and names the written file PostureDoc.lic.
        /// </summary>
        public string GetLicense(bool isNew, Guid affiliateId, string firstName, string lastName, string emailAddress,
                         string password, int activationCode, string serialNumber,
                         string address, string city, string province, string countryName,
                         string companyName, string position, string tel, string zipCode)
        {
            var p = new PELDEBEX.ServerCluster.Personal.PostureDocActivation.PostureDocActivation();
            var request = new PELDEBEX.ServerCluster.Personal.PostureDocActivation.UserRequestInfo();
            request.IsNew = isNew;
            request.OwnerId = affiliateId;
            request.FirstName = firstName;
            request.LastName = lastName;
            request.EmailAddress = emailAddress;
            request.Password = password;
            request.ActivationCode = activationCode;
            request.SerialNumber = serialNumber;
            request.Address = address;
            request.City = city;
            request.Province = province;
            request.CountryName = countryName;
            request.CompanyName = companyName;
            request.Position = position;
            request.Telephone = tel;
            request.ZipCode = zipCode;

            var response = p.GetLicenseInfo(request);
            if (response.Status == PELDEBEX.ServerCluster.Personal.PostureDocActivation.Status.Failed)
            {
                throw new ApplicationException(response.Message);
            }
            //save LicenseString to a file and return the filePath
            string path = string.Format(@"License{1}{0}{1}PostureDoc.lic", Guid.NewGuid(), Path.DirectorySeparatorChar);
            string dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            using (StreamWriter sw = File.CreateText(path))
            {
                sw.Write(response.LicenseString);
            }

            return path;
        }
        private string GetDestinationPath()
        {
            // An empty install path makes Path.Combine return just the file name.
            string appPath = GetPostureDocInstallPath();
            return Path.Combine(appPath, @"PostureDoc.lic");
        }

        /// <summary>
        /// Get the path of the uninstall key.
        /// </summary>
        /// <returns>The path to the uninstall folder in the registry.</returns>
        static private string GetUninstallKey()
        {
            string uninstallKey;

            // Is this a 64-bit system?
            if (8 == IntPtr.Size
                || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                // We really want to use 64-bit registy, but this application is being compiled as 32-bit.
                uninstallKey = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
            }
            else
            {
                uninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            }

            return uninstallKey;
        }
        /// <summary>
        /// Get the installed app path.
        /// </summary>
        /// <returns>The InstallLocation if found, otherwise empty string.</returns>
        public static string GetPostureDocInstallPath()
        {
            // This does not work in .net 2.0 if you are on .net 2.0 on a 
            // 64 bit machine in which you have a 32 bit program trying to 
            // access the registry value.
            // set RegistryView.Registry64 http://msdn.microsoft.com/en-us/library/ms724072(VS.85).aspx

            string productName = "PostureDoc";
            try
            {
                string keyPath = GetUninstallKey();

                // OpenSubKey opens the key read-only and returns null when the key path is absent.
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    if (null == registryKey)
                    {
                        // Key doesn't exist.
                        return String.Empty;
                    }
                    String[] subKeyNames = registryKey.GetSubKeyNames();
                    // Subkeys are checked in the order the registry returns them, and the first
                    // exact, case-sensitive DisplayName match decides the result, even when its
                    // InstallLocation is empty.
                    for (int i = 0; i < subKeyNames.Length; i++)
                    {
                        string subkeyName = subKeyNames[i];
                        using (RegistryKey subkey = registryKey.OpenSubKey(subkeyName))
                        {
                            // A subkey that cannot be opened ends the whole search with an empty
                            // string rather than skipping to the next entry.
                            if (null == subkey)
                            {
                                // Key doesn't exist.
                                return String.Empty;
                            }
                            // If the matching entry has no InstallLocation value, ToString in the
                            // next line throws and the catch below turns that into an empty
                            // string.
                            if (subkey.GetValue("DisplayName") != null && subkey.GetValue("DisplayName").ToString() == productName)
                            {
                                // display name found, return install folder
                                string value = subkey.GetValue("InstallLocation").ToString();
                                if (!String.IsNullOrEmpty(value))
                                {
                                    return value;
                                }
                                else
                                {
                                    return String.Empty;
                                }
                            }
                        }
                    }
                    // Reached when no uninstall entry has the DisplayName PostureDoc.
                    return String.Empty;
                }
            }
            catch
            {
                // Any registry error, such as denied access or a missing InstallLocation, is
                // swallowed and reported as an empty path.
                return String.Empty;
            }

        }
    }
}
