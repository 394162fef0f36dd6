/*
 * Checks the two account files directly: UserDao's pipe-joined record under the server folder's
 * ADInfo, and RegistryDao's two-line file under the ADInfo of ApplicationData.
 */
using System.IO;
using Xunit;

namespace PELDEBEX.ServerCluster.Personal.Tests
{
    /// <summary>
    /// The account files that GettingStart writes once the portal has given a licence.
    /// </summary>
    public class AccountStorageTests
    {
        [Fact]
        public void UserDaoSavesTheAccountInTheServersADInfoFolder()
        {
            using (var installation = new Installation())
            {
                string fileName = Path.Combine(installation.ServerDir, "ADInfo", "Registry.txt");

                // With an empty email address Save writes nothing, so the next Save starts with no
                // file in place.
                new UserDao().Save(installation.ServerDir, "Ada", "Lovelace", string.Empty, "secret");
                Assert.False(File.Exists(fileName));

                new UserDao().Save(installation.ServerDir, "Ada", "Lovelace", "ada@example.com", "secret");
                Assert.Equal("Ada|Lovelace|ada@example.com|secret|True", File.ReadAllText(fileName));
            }
        }

        [Fact]
        public void RegistryDaoCreatesTheAccountFileOnce()
        {
            using (var installation = new Installation())
            {
                // Installation sets XDG_CONFIG_HOME to its own temporary folder, so on Unix
                // ApplicationData resolves inside the test's root.
                string fileName = Path.Combine(installation.ApplicationData, "ADInfo", "Registry.txt");

                new RegistryDao().Create("ada@example.com", "encrypted");
                Assert.Equal("ada@example.com\r\nencrypted", File.ReadAllText(fileName));

                // A second Create with other values leaves the first file's content as it was.
                new RegistryDao().Create("other@example.com", "other");
                Assert.Equal("ada@example.com\r\nencrypted", File.ReadAllText(fileName));
            }
        }
    }
}
