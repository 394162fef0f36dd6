namespace PELDEBEX.ServerCluster.Personal
{
	using System.IO;
	using System.Reflection;
	using System.Text;
	using Microsoft.Extensions.Logging;
	using Utils.Common;

	/// <summary>
	/// The user dao.
	/// </summary>
	/// <seealso cref="PELDEBEX.ServerCluster.Personal.IUserDao"/>
	internal class UserDao : IUserDao
	{
		#region Class Variables
		/// <summary>
		/// The Logger instance
		/// </summary>
		private static readonly ILogger _logger;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// Initializes static members of the UserDao class.
		/// </summary>
		static UserDao()
		{
			_logger = AppLogger.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
		}
		#endregion

		#region Methods
		/// <summary>
		/// The save.
		/// </summary>
		/// <param name="installDir">
		/// The install dir.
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
		public void Save(string installDir, string firstName, string lastName, string emailAddress, string password)
		{
			_logger.LogDebug("start to save account in registry {emailAddress}", emailAddress);

			_logger.LogDebug("installDir is {installDir}", installDir);

			// Write to anonymous account in ADInfo Folder
			if (string.IsNullOrWhiteSpace(emailAddress))
			{
				// Nothing is written for an empty or whitespace email, whatever the other fields
				// hold.
				return;
			}

			// The ADInfo folder is not created here, so writing fails if it is missing under
			// installDir.
			string fileName = Path.Combine(installDir, "ADInfo\\Registry.txt");
			var contents = new StringBuilder();
			contents.Append(firstName);
			contents.Append("|");
			contents.Append(lastName);
			contents.Append("|");
			contents.Append(emailAddress);
			contents.Append("|");
			contents.Append(password);
			contents.Append("|");
			// Fields are joined as "first|last|mail|secret|True", and any existing file is
			// replaced. A '|' inside a value shifts every later field.
			contents.Append(true);

			File.WriteAllText(fileName, contents.ToString());

			_logger.LogDebug("completed to save account");
		}
		#endregion
	}
}
