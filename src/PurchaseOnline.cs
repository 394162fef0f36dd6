namespace PELDEBEX.ServerCluster.Personal
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Xml.Linq;
	using Microsoft.Extensions.Logging;
	using Utils.Common;
	using Utils.Win32;
	using PELDEBEX.Client.Language;

	/// <summary>
	/// The purchase online.
	/// </summary>
	/// <seealso cref="PELDEBEX.ServerCluster.Personal.IPurchaseOnline"/>
	internal class PurchaseOnline : IPurchaseOnline
	{
		#region Class Variables
		/// <summary>
		/// The Logger instance
		/// </summary>
		private static readonly ILogger _logger;

		/// <summary>
		/// The installer.
		/// </summary>
		private readonly IWindowsInstaller _installer;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// Initializes static members of the PurchaseOnline class.
		/// </summary>
		static PurchaseOnline()
		{
			_logger = AppLogger.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
		}

		/// <summary>
		/// Initializes a new instance of the PurchaseOnline class.
		/// </summary>
		internal PurchaseOnline()
		{
			this._installer = new WindowsInstaller();
		}
		#endregion

		#region Methods
		/// <summary>
		/// The purchase.
		/// </summary>
		public void Purchase()
		{
			string installDir = this._installer.GetInstallLocation(new Guid(ProductCodes.UpdaterProduct));
			string fileName = Path.Combine(installDir, "license.xml");
			if (File.Exists(fileName))
			{
				// Matches a PurchaseUrl element at any depth, without a namespace. More than one
				// such element makes SingleOrDefault throw.
				XElement purchaseUrlElement = XDocument.Load(fileName).Descendants().SingleOrDefault(e => e.Name == "PurchaseUrl");
				// A license without PurchaseUrl opens nothing. The return below still skips the
				// default purchase page.
				if (purchaseUrlElement != null)
				{
					_logger.LogDebug("updater is installed and the license is valid");
					Process.Start(purchaseUrlElement.Value);
				}

				return;
			}

			// The fallback target comes from a localized resource, so the page opened follows the
			// UI language.
			_logger.LogDebug("updater is not installed or license file doesn't exist");

			// open web-site
			Process.Start(LanguageService.GetString(StringResources.Progress_Message_StartPurchase));
		}
		#endregion
	}
}
