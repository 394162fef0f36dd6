namespace PELDEBEX.ServerCluster.Personal
{
	using System;
	using System.IO;

	/// <summary>
	/// The registry dao.
	/// </summary>
	/// <seealso cref="PELDEBEX.ServerCluster.Personal.IRegistryDao"/>
	internal class RegistryDao : IRegistryDao
	{
		#region Methods
		/// <summary>
		/// Create registry txt file.
		/// </summary>
		/// <param name="emailAddress">
		/// The email address.
		/// </param>
		/// <param name="encryptPassword">
		/// The encrypt password.
		/// </param>
		public void Create(string emailAddress, string encryptPassword)
		{
			string adFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ADInfo");
			string fileName = Path.Combine(adFolderPath, "Registry.txt");
			// An existing file is never overwritten, so the first saved credentials remain.
			if (File.Exists(fileName))
			{
				return;
			}

			// Two lines separated by CRLF: the email first, then the password exactly as passed
			// in.
			string fileContent = string.Format("{0}\r\n{1}", emailAddress, encryptPassword);
			if (!Directory.Exists(adFolderPath))
			{
				Directory.CreateDirectory(adFolderPath);
			}

			using (TextWriter tw = File.CreateText(fileName))
			{
				tw.Write(fileContent);
			}
		}
		#endregion
	}
}
