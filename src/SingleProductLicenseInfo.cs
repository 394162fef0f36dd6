namespace PELDEBEX.ServerCluster.Personal
{
	using System;

	/// <summary>
	/// The single product license info.
	/// </summary>
	[Serializable]
	public class SingleProductLicenseInfo
	{
		#region Constants/Enums
		/// <summary>
		/// The is expired.
		/// </summary>
		private bool isExpired;

		/// <summary>
		/// The is successful.
		/// </summary>
		private bool isSuccessful;

		/// <summary>
		/// The activation code.
		/// </summary>
		private int activationCode;

		/// <summary>
		/// The has doc printer license.
		/// </summary>
		private bool hasDocPrinterLicense;

		/// <summary>
		/// The message.
		/// </summary>
		private string message;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// Initializes a new instance of the SingleProductLicenseInfo class.
		/// </summary>
		public SingleProductLicenseInfo()
		{
		}

		/// <summary>
		/// Initializes a new instance of the SingleProductLicenseInfo class.
		/// </summary>
		/// <param name="isExpired">
		/// Whether license is expired.
		/// </param>
		/// <param name="isSuccessful">
		/// Whether is parse license successful.
		/// </param>
		/// <param name="activationCode">
		/// The activation code.
		/// </param>
		/// <param name="hasDocPrinterLicense">
		/// Whether has doc printer license
		/// </param>
		/// <param name="message">
		/// The license information.
		/// </param>
		public SingleProductLicenseInfo(bool isExpired, bool isSuccessful, int activationCode, bool hasDocPrinterLicense, string message)
		{
			// Properties are set only here, because the setters are private. The parameterless
			// constructor leaves false, false, 0, false and null.
			this.IsExpired = isExpired;
			this.IsSuccessful = isSuccessful;
			this.ActivationCode = activationCode;
			this.HasDocPrinterLicense = hasDocPrinterLicense;
			this.Message = message;
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gets a value indicating whether is expired.
		/// </summary>
		public bool IsExpired
		{
			// Portal's failure result sets this to true even though no expiry was read.
			get
			{
				return this.isExpired;
			}

			private set
			{
				this.isExpired = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether is successful.
		/// </summary>
		public bool IsSuccessful
		{
			// Set to true only when the server reported Successful.
			get
			{
				return this.isSuccessful;
			}

			private set
			{
				this.isSuccessful = value;
			}
		}

		/// <summary>
		/// Gets the activation code.
		/// </summary>
		/// <value>
		/// The activation code.
		/// </value>
		public int ActivationCode
		{
			// Holds 0 when the license lookup did not succeed.
			get
			{
				return this.activationCode;
			}

			private set
			{
				this.activationCode = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether has doc printer license.
		/// </summary>
		/// <value>
		/// Whether has doc printer license.
		/// </value>
		public bool HasDocPrinterLicense
		{
			get
			{
				return this.hasDocPrinterLicense;
			}

			private set
			{
				this.hasDocPrinterLicense = value;
			}
		}

		/// <summary>
		/// Gets the message.
		/// </summary>
		/// <value>
		/// The message.
		/// </value>
		public string Message
		{
			get
			{
				return this.message;
			}

			private set
			{
				this.message = value;
			}
		}

		#endregion
	}
}
