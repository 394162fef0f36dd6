namespace PELDEBEX.ServerCluster.Personal
{
	using System;

	/// <summary>
	/// The product license response.
	/// </summary>
	[Serializable]
	public class ProductLicenseResponse
	{
		#region Fields

		/// <summary>
		/// Filled by the server on success. Portal reads it only when Status is Successful.
		/// </summary>
		private ProductLicense productLicense;

		/// <summary>
		/// Read on both the success and failure paths.
		/// </summary>
		private string message;

		private Status status;

		#endregion

		#region Properties

		/// <summary>Gets or sets the product license.</summary>
		/// <value>The product license.</value>
		public ProductLicense ProductLicense
		{
			get
			{
				return this.productLicense;
			}

			set
			{
				this.productLicense = value;
			}
		}

		/// <summary>Gets or sets the message.</summary>
		/// <value>The message.</value>
		public string Message
		{
			get
			{
				return this.message;
			}

			set
			{
				this.message = value;
			}
		}

		/// <summary>Gets or sets the status.</summary>
		/// <value>The status.</value>
		public Status Status
		{
			get
			{
				return this.status;
			}

			set
			{
				this.status = value;
			}
		}

		#endregion
	}
}
