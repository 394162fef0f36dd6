namespace PELDEBEX.ServerCluster.Personal
{
	using System;
	using System.Collections.Generic;
	using Utils.Common;
	using System.Xml.Serialization;

	/// <summary>
	/// The product license.
	/// </summary>
	[Serializable]
	public class ProductLicense
	{
		#region Constants/Enums

		#endregion

		#region Fields
		private ProductType product;

		private string serialNumber;

		private int userCount;

		private int activationCode;

		private DateTime expiryDate;

		private List<LicenseComponent> licenseComponents;

		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the ProductLicense class.
		/// </summary>
		public ProductLicense()
		{
			// A new instance starts with an empty list rather than null. The setter still accepts
			// null, which callers iterating the list would not survive.
			this.LicenseComponents = new List<LicenseComponent>();
		}

		#endregion

		#region Properties
		/// <summary>Gets or sets the product.</summary>
		/// <value>The product.</value>
		public ProductType Product
		{
			get
			{
				return this.product;
			}

			set
			{
				this.product = value;
			}
		}

		/// <summary>Gets or sets the serial number.</summary>
		/// <value>The serial number.</value>
		public string SerialNumber
		{
			get
			{
				return this.serialNumber;
			}

			set
			{
				this.serialNumber = value;
			}
		}

		/// <summary>Gets or sets the user count.</summary>
		/// <value>The user count.</value>
		public int UserCount
		{
			get
			{
				return this.userCount;
			}

			set
			{
				this.userCount = value;
			}
		}

		/// <summary>Gets or sets the activation code.</summary>
		/// <value>The activation code.</value>
		public int ActivationCode
		{
			get
			{
				return this.activationCode;
			}

			set
			{
				this.activationCode = value;
			}
		}

		/// <summary>Gets or sets the expiry date.</summary>
		/// <value>The expiry date.</value>
		public DateTime ExpiryDate
		{
			get
			{
				return this.expiryDate;
			}

			set
			{
				this.expiryDate = value;
			}
		}

		/// <summary>Gets or sets the license components.</summary>
		/// <value>The license components.</value>
		public List<LicenseComponent> LicenseComponents
		{
			get
			{
				return this.licenseComponents;
			}

			set
			{
				this.licenseComponents = value;
			}
		}

		#endregion

		#region Accessors
		#endregion

		#region Operator Methods

		/// <summary>
		/// Determines whether the specified ProductLicense instances are considered equal. 
		/// The comparison is done through comparison of the instances' Equals methods.
		/// </summary>
		/// <param name="obj1">The first ProductLicense to compare.</param>
		/// <param name="obj2">The second ProductLicense to compare.</param>
		/// <returns>True if the objects are considered equal, false if they are not.</returns>
		public static bool operator ==(ProductLicense obj1, ProductLicense obj2)
		{
			// ReferenceEquals is used instead of == so these operators never call themselves. Two
			// nulls compare equal.
			if (ReferenceEquals(obj1, obj2))
			{
				return true;
			}

			// Exactly one null gives false before Equals is called.
			if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
			{
				return false;
			}

			return obj1.Equals(obj2);
		}
		
		/// <summary>
		/// Determines whether the specified ProductLicense instances are not considered equal. 
		/// The comparison is done through comparison of the instances' Equals methods.
		/// </summary>
		/// <param name="obj1">The first ProductLicense to compare.</param>
		/// <param name="obj2">The second ProductLicense to compare.</param>
		/// <returns>True if the objects are not considered equal, false if they are.</returns>
		public static bool operator !=(ProductLicense obj1, ProductLicense obj2)
		{
			return !(obj1 == obj2);
		}

		/// <summary>
		/// Determines whether the specified ProductLicense instance and another object are considered equal.
		/// The comparison is done through comparison of the ProductLicense's and the other object's Equals methods.
		/// </summary>
		/// <param name="obj1">The ProductLicense instance to compare.</param>
		/// <param name="obj2">The other object to compare.</param>
		/// <returns>True if the objects are considered equal, false if they are not.</returns>
		public static bool operator ==(ProductLicense obj1, object obj2)
		{
			// Comparing against an object of another type ends in Equals(object), which requires
			// the exact same runtime type.
			if (ReferenceEquals(obj1, obj2))
			{
				return true;
			}

			if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
			{
				return false;
			}

			return obj1.Equals(obj2);
		}

		/// <summary>
		/// Determines whether the specified ProductLicense instance and another object are not considered equal.
		/// The comparison is done through comparison of the ProductLicense's and the other object's Equals methods.
		/// </summary>
		/// <param name="obj1">The ProductLicense instance to compare.</param>
		/// <param name="obj2">The other object to compare.</param>
		/// <returns>True if the objects are not considered equal, false if they are.</returns>
		public static bool operator !=(ProductLicense obj1, object obj2)
		{
			return !(obj1 == obj2);
		}

		/// <summary>
		/// Determines whether the specified object instance and a ProductLicense instance are considered equal.
		/// The comparison is done through comparison of the ProductLicense's and the other object's Equals methods.
		/// </summary>
		/// <param name="obj1">The other object to compare.</param>
		/// <param name="obj2">The ProductLicense instance to compare.</param>
		/// <returns>True if the objects are considered equal, false if they are not.</returns>
		public static bool operator ==(object obj1, ProductLicense obj2)
		{
			if (ReferenceEquals(obj1, obj2))
			{
				return true;
			}

			if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
			{
				return false;
			}

			// The ProductLicense side always performs the comparison, so a == b and b == a give
			// the same answer.
			return obj2.Equals(obj1);
		}

		/// <summary>
		/// Determines whether the specified object instance and a ProductLicense instance are not considered equal.
		/// The comparison is done through comparison of the ProductLicense's and the other object's Equals methods.
		/// </summary>
		/// <param name="obj1">The other object to compare.</param>
		/// <param name="obj2">The ProductLicense instance to compare.</param>
		/// <returns>True if the objects are not considered equal, false if they are.</returns>
		public static bool operator !=(object obj1, ProductLicense obj2)
		{
			return !(obj1 == obj2);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Determines whether two object instances are equal.
		/// </summary>
		/// <param name="other">The other ProductLicense to test the equality.</param>
		/// <returns>true if the specified System.Object is equal to the current ProductLicense; otherwise, false.</returns>
		public bool Equals(ProductLicense other)
		{
			if (ReferenceEquals(other, this))
			{ 
				return true;
			}

			// This binds to the (ProductLicense, ProductLicense) operator. Its reference checks
			// return before any Equals call, so there is no recursion.
			if (other == null)
			{
				return false;
			}

			// ActivationCode is not part of equality: licenses differing only in activation code
			// are equal. DateTime == compares ticks only, so the Kind of ExpiryDate is ignored.
			return (this.Product == other.Product) &&
				   (this.SerialNumber == other.SerialNumber) &&
				   (this.UserCount == other.UserCount) &&
				   (this.ExpiryDate == other.ExpiryDate) &&
				   EquatableUtils.IsListEqual(this.LicenseComponents, other.LicenseComponents);
		}

		/// <summary>Determines whether two object instances are equal.</summary>
		/// <param name="obj">The System.Object to compare with the current System.Object. </param>
		/// <returns>true if the specified System.Object is equal to the current ProductLicense; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(obj, this))
			{
				return true;
			}
			
			// This binds to the (object, ProductLicense) operator. Its reference checks answer
			// before any Equals call.
			if (obj == null)
			{
				return false;
			}

			// The runtime type must match exactly, so a derived instance never equals a base one.
			if (obj.GetType() != this.GetType())
			{ 
				return false;
			}

			var other = (ProductLicense)obj;
			return this.Equals(other);
		}

		/// <summary>Returns the hash code for the current instance.</summary>
		/// <returns>A hash code for the current ProductLicense.</returns>
		public override int GetHashCode()
		{
			// Combines the same fields as Equals, leaving out ActivationCode as well, so equal
			// instances always hash alike.
			return this.Product.GetHashCode() ^
				   EquatableUtils.GetObjectHashCode(this.SerialNumber) ^
				   this.UserCount.GetHashCode() ^
				   this.ExpiryDate.GetHashCode() ^
					EquatableUtils.GetListHashCode(this.LicenseComponents);
		}
		#endregion
	}
}
