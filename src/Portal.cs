namespace PELDEBEX.ServerCluster.Personal
{
	using System;
	using System.Configuration;
	using System.IO;
	using System.Net;
	using System.Reflection;
	using Microsoft.Extensions.Logging;
	using Utils.Common;
	using Utils.Win32;

	/// <summary>
	/// The Portal class.
	/// </summary>
	/// <seealso cref="PELDEBEX.ServerCluster.Personal.IPortal"/>
	internal class Portal : IPortal
	{
		#region Class Variables
		/// <summary>
		/// The Logger instance
		/// </summary>
		private static readonly ILogger _logger;

		/// <summary>
		/// The m base url.
		/// </summary>
		protected string m_baseUrl;

		/// <summary>
		/// The windows installer.
		/// </summary>
		private readonly IWindowsInstaller _windowsInstaller;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// Initializes static members of the Portal class.
		/// </summary>
		static Portal()
		{
			_logger = AppLogger.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
		}

		/// <summary>
		/// Initializes a new instance of the Portal class.
		/// </summary>
		/// <param name="windowsInstaller">
		/// The windows Installer.
		/// </param>
		public Portal(IWindowsInstaller windowsInstaller)
		{
			_windowsInstaller = windowsInstaller;

			// The "ActivationUrl" app setting overrides the default host. A missing, empty or
			// whitespace-only value falls back to the built-in address.
			this.m_baseUrl = ConfigurationManager.AppSettings["ActivationUrl"];
			if (string.IsNullOrWhiteSpace(this.m_baseUrl))
			{
				this.m_baseUrl = "https://activation.example";
			}

			this.m_baseUrl += "/api/v2/Products";
		}
		#endregion

		#region Methods
		/// <summary>
		/// The copy license.
		/// </summary>
		/// <param name="licenseFile">
		/// The license file.
		/// </param>
		public void CopyLicense(string licenseFile)
		{
			string destinationPath = this.GetDestinationPath();
			// When the source already is the destination file, nothing is done, so the file is
			// never copied onto itself.
			if (this.IsSamePath(destinationPath, licenseFile))
			{
				return;
			}

			// make sure that the target file doesn't have a readonly attribute
			if (File.Exists(destinationPath))
			{
				// File.Copy with overwrite fails on a read-only destination, so the attribute is
				// cleared first. This happens even when the source turns out to be missing below.
				File.SetAttributes(destinationPath, FileAttributes.Normal);
			}

			// A missing source file is ignored without error, and the existing destination is left
			// in place.
			if (File.Exists(licenseFile))
			{
				File.Copy(licenseFile, destinationPath, true);
			}
		}

		/// <summary>
		/// The is same path.
		/// </summary>
		/// <param name="path1">
		/// The path 1.
		/// </param>
		/// <param name="path2">
		/// The path 2.
		/// </param>
		/// <returns>
		/// The System.Boolean.
		/// </returns>
		public bool IsSamePath(string path1, string path2)
		{
			// Both paths are resolved against the current directory and "." and ".." segments are
			// collapsed. So "sub\\..\\license.xml" and "license.xml" compare equal from the same
			// directory. A null or empty path throws.
			string fullPath1 = Path.GetFullPath(path1);
			string fullPath2 = Path.GetFullPath(path2);

			return fullPath1.EqualsInvariant(fullPath2);
		}

		/// <summary>
		/// The has license.
		/// </summary>
		/// <returns>
		/// The System.Boolean.
		/// </returns>
		public bool HasLicense()
		{
			// Only checks that the file exists. Its content and expiry are not read.
			string destinationPath = this.GetDestinationPath();
			return File.Exists(destinationPath);
		}

		/// <summary>
		/// The verify serial number.
		/// </summary>
		/// <param name="serialNumber">
		/// The serial number.
		/// </param>
		/// <param name="activationCode">
		/// The activation code.
		/// </param>
		/// <param name="action">
		/// The action.
		/// </param>
		/// <returns>
		/// The PELDEBEX.ServerCluster.Personal.VerifySerialNumberResult.
		/// </returns>
		public VerifySerialNumberResult VerifySerialNumber(string serialNumber, int activationCode, string action)
		{
			return ActivationUtils.Get<VerifySerialNumberResult>(
				this.m_baseUrl + "/verifyserialnumber?serialnum=" + serialNumber
				+ string.Format("&activationCode={0}&action={1}", activationCode, action));
		}

		/// <summary>
		/// The verify serial number.
		/// </summary>
		/// <param name="serialNumber">
		/// The serial number.
		/// </param>
		/// <returns>
		/// The PELDEBEX.ServerCluster.Personal.SingleProductLicenseInfo.
		/// </returns>
		public SingleProductLicenseInfo VerifySerialNumber(string serialNumber)
		{
			var productLicenseResponse =
				ActivationUtils.Get<ProductLicenseResponse>($"{this.m_baseUrl}/GetProductLicense?serialNumber={serialNumber}");

			// ProductLicense is read only on a Successful status. Any other status yields expired,
			// not successful, activation code 0, no doc printer license, and keeps the server
			// message.
			if (productLicenseResponse.Status == Status.Successful)
			{
				// An expiry exactly equal to the current UTC time still counts as not expired.
				bool isExpired = productLicenseResponse.ProductLicense.ExpiryDate < DateTime.UtcNow;
				// Always true here, because of the enclosing status check.
				bool isSuccessful = productLicenseResponse.Status == Status.Successful;
				int activationCode = productLicenseResponse.ProductLicense.ActivationCode;
				bool hasDocPrinterLicense = false;
				// True when any component is Fax or PdfConversion. An empty list gives false, and
				// a null list throws.
				foreach (var component in productLicenseResponse.ProductLicense.LicenseComponents)
				{
					if (component.Component == ComponentType.Fax || component.Component == ComponentType.PdfConversion)
					{
						hasDocPrinterLicense = true;
					}
				}

				string message = productLicenseResponse.Message;

				return new SingleProductLicenseInfo(isExpired, isSuccessful, activationCode, hasDocPrinterLicense, message);
			}

			return new SingleProductLicenseInfo(true, false, 0, false, productLicenseResponse.Message);
		}

		/// <summary>
		/// Verifies the specified params without authentication.
		/// </summary>
		/// <param name="isNew">
		/// The is new.
		/// </param>
		/// <param name="emailAddress">
		/// The email address.
		/// </param>
		/// <param name="password">
		/// The password.
		/// </param>
		/// <returns>
		/// The PELDEBEX.ServerCluster.Personal.VerifyResult.
		/// </returns>
		public VerifyResult Verify(bool isNew, string emailAddress, string password)
		{
			// Email and password are URL-encoded so characters such as '&' or '+' cannot split or
			// alter the query. isNew is sent as "True" or "False".
			var url = string.Format(
				"{0}/verify?isNew={1}&emailAddress={2}&password={3}",
				this.m_baseUrl,
				isNew,
				WebUtility.UrlEncode(emailAddress),
				WebUtility.UrlEncode(password));
			return ActivationUtils.Get<VerifyResult>(url);
		}

		/// <summary>
		/// The get license.
		/// </summary>
		/// <param name="isNew">
		/// The is new.
		/// </param>
		/// <param name="firstName">
		/// The first name.
		/// </param>
		/// <param name="lastName">
		/// The last name.
		/// </param>
		/// <param name="emailAddress">
		/// The email address.
		/// </param>
		/// <param name="password">
		/// The password.
		/// </param>
		/// <param name="activationCode">
		/// The activation code.
		/// </param>
		/// <param name="activationCodeFromMacAddress">
		/// The activation code from mac address.
		/// </param>
		/// <param name="activationCodeOld">
		/// The activation code old.
		/// </param>
		/// <param name="serialNumber">
		/// The serial number.
		/// </param>
		/// <param name="address">
		/// The address.
		/// </param>
		/// <param name="city">
		/// The city.
		/// </param>
		/// <param name="province">
		/// The province.
		/// </param>
		/// <param name="countryName">
		/// The country name.
		/// </param>
		/// <param name="companyName">
		/// The company name.
		/// </param>
		/// <param name="position">
		/// The position.
		/// </param>
		/// <param name="tel">
		/// The tel.
		/// </param>
		/// <param name="zipCode">
		/// The zip code.
		/// </param>
		/// <returns>
		/// The System.String.
		/// </returns>
		public string GetLicense(
			bool isNew,
			string firstName,
			string lastName,
			string emailAddress,
			string password,
			int activationCode,
			int activationCodeFromMacAddress,
			int activationCodeOld,
			string serialNumber,
			string address,
			string city,
			string province,
			string countryName,
			string companyName,
			string position,
			string tel,
			string zipCode)
		{
			// A nonzero MAC-derived code takes precedence, and 0 means "not given". With
			// fromMac=5678 and old=1234, 5678 is sent first, then 1234 on a retry. With fromMac=0,
			// only 1234 is sent.
			int oldActivationCodeToUse = (activationCodeFromMacAddress != 0) ? activationCodeFromMacAddress : activationCodeOld;

			// This overload encrypts the password with EncryptRegistry before sending. The
			// affiliate overload sends it unchanged.
			var userRequestInfo = new UserRequestInfo
			{
				IsNew = isNew,
				FirstName = firstName,
				LastName = lastName, 
				EmailAddress = emailAddress,
				Password = Encryption.EncryptRegistry(password),
				ActivationCode = activationCode,
				ActivationCodeOld = oldActivationCodeToUse,
				SerialNumber = serialNumber,
				Address = address, 
				City = city, 
				Province = province,
				CountryName = countryName,
				CompanyName = companyName, 
				Position = position, 
				Telephone = tel,
				ZipCode = zipCode
			};

			string url = this.m_baseUrl + "/getlicense";
			_logger.LogDebug("started to get license with url={url}", url);

			LicenseInfo licenseInfo = ActivationUtils.Post<UserRequestInfo, LicenseInfo>(
				url, 
				userRequestInfo);
			// A retry happens only after a Failed status, and only when the MAC-derived code was
			// used. The same request is reposted with only ActivationCodeOld changed, even if that
			// value is 0.
			if (licenseInfo.Status == Status.Failed && activationCodeFromMacAddress != 0)
			{
				userRequestInfo.ActivationCodeOld = activationCodeOld;
				licenseInfo = ActivationUtils.Post<UserRequestInfo, LicenseInfo>(
					url, 
					userRequestInfo);
			}

			// Any status other than Successful after the optional retry throws, carrying the
			// server message.
			if (licenseInfo.Status != Status.Successful)
			{
				throw new ApplicationException(licenseInfo.Message);
			}

			// "Licenses" is relative, so it lands under the process working directory. A new GUID
			// folder per call keeps earlier license files from being overwritten. The returned
			// path is relative too.
			string licenseDirectory = Path.Combine("Licenses", Guid.NewGuid().ToString());
			string licenseFile = Path.Combine(licenseDirectory, "license.xml");
			if (!Directory.Exists(licenseDirectory))
			{
				Directory.CreateDirectory(licenseDirectory);
			}

			// The license string is written verbatim and replaces any file of the same name.
			File.WriteAllText(licenseFile, licenseInfo.LicenseString);

			return licenseFile;
		}
		
		/// <summary>
		/// The get license.
		/// </summary>
		/// <param name="isNew">
		/// The is new.
		/// </param>
		/// <param name="affiliateId">
		/// The affiliate Id.
		/// </param>
		/// <param name="firstName">
		/// The first name.
		/// </param>
		/// <param name="lastName">
		/// The last name.
		/// </param>
		/// <param name="emailAddress">
		/// The email address.
		/// </param>
		/// <param name="password">
		/// The password.
		/// </param>
		/// <param name="activationCode">
		/// The activation code.
		/// </param>
		/// <param name="activationCodeFromMacAddress">
		/// The activation code from mac address.
		/// </param>
		/// <param name="activationCodeOld">
		/// The activation code old.
		/// </param>
		/// <param name="serialNumber">
		/// The serial number.
		/// </param>
		/// <param name="address">
		/// The address.
		/// </param>
		/// <param name="city">
		/// The city.
		/// </param>
		/// <param name="province">
		/// The province.
		/// </param>
		/// <param name="countryName">
		/// The country name.
		/// </param>
		/// <param name="companyName">
		/// The company name.
		/// </param>
		/// <param name="position">
		/// The position.
		/// </param>
		/// <param name="tel">
		/// The tel.
		/// </param>
		/// <param name="zipCode">
		/// The zip code.
		/// </param>
		/// <returns>
		/// The System.String.
		/// </returns>
		public string GetLicense(
			bool isNew,
			Guid affiliateId,
			string firstName,
			string lastName,
			string emailAddress,
			string password,
			int activationCode,
			int activationCodeFromMacAddress,
			int activationCodeOld,
			string serialNumber,
			string address,
			string city,
			string province,
			string countryName,
			string companyName,
			string position,
			string tel,
			string zipCode)
		{
			// Same flow as the overload above, except that the affiliate id is sent as OwnerId,
			// the password is not encrypted and no debug entry is logged.
			int oldActivationCodeToUse = (activationCodeFromMacAddress != 0) ? activationCodeFromMacAddress : activationCodeOld;

			string url = this.m_baseUrl + "/getlicense";

			var userRequestInfo = new UserRequestInfo
			{
				IsNew = isNew,
				OwnerId = affiliateId,
				FirstName = firstName,
				LastName = lastName,
				EmailAddress = emailAddress,
				Password = password,
				ActivationCode = activationCode,
				ActivationCodeOld = oldActivationCodeToUse,
				SerialNumber = serialNumber,
				Address = address,
				City = city,
				Province = province,
				CountryName = countryName,
				CompanyName = companyName,
				Position = position,
				Telephone = tel,
				ZipCode = zipCode
			};

			LicenseInfo licenseInfo = ActivationUtils.Post<UserRequestInfo, LicenseInfo>(
				url,
				userRequestInfo);
			if (licenseInfo.Status == Status.Failed && activationCodeFromMacAddress != 0)
			{
				userRequestInfo.ActivationCodeOld = activationCodeOld;
				licenseInfo = ActivationUtils.Post<UserRequestInfo, LicenseInfo>(
					url,
					userRequestInfo);
			}

			if (licenseInfo.Status != Status.Successful)
			{
				throw new ApplicationException(licenseInfo.Message);
			}

			string licenseDirectory = Path.Combine("Licenses", Guid.NewGuid().ToString());
			string licenseFile = Path.Combine(licenseDirectory, "license.xml");
			if (!Directory.Exists(licenseDirectory))
			{
				Directory.CreateDirectory(licenseDirectory);
			}

			File.WriteAllText(licenseFile, licenseInfo.LicenseString);

			return licenseFile;
		}

		/// <summary>
		/// The get destination path.
		/// </summary>
		/// <returns>
		/// The System.String.
		/// </returns>
		protected virtual string GetDestinationPath()
		{
			// The license lives as license.xml in the install folder of the updater product.
			// PurchaseOnline reads the same file. The method is virtual so a subclass can point
			// elsewhere.
			string installLocation = this._windowsInstaller.GetInstallLocation(new Guid(ProductCodes.UpdaterProduct));
			return Path.Combine(installLocation, "license.xml");
		}
		#endregion
	}
}
