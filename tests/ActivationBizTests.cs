using System;
using System.IO;
using ServiceControllerStatus = System.ServiceProcess.ServiceControllerStatus;
using PELDEBEX.Library.WindowsService;
using Xunit;

namespace PELDEBEX.ServerCluster.Personal.Tests
{
    /// <summary>
    /// Each job of ActivationBiz, made with its public constructor, against the licence portal
    /// stand-in (which always refuses) or with nothing listening where App.config points.
    /// </summary>
    public class ActivationBizTests
    {
        private const string Email = "ada@example.com";
        private const string SerialNumber = "SN-7";

        /// <summary>
        /// The stub controllers only change Status, so Running just means a start call came last.
        /// </summary>
        private static void AssertRunning(params ServiceController[] controllers)
        {
            Assert.All(controllers, controller => Assert.Equal(ServiceControllerStatus.Running, controller.Status));
        }

        [Fact]
        public void ActivateInstallsTheChosenLicenceAndStartsTheServices()
        {
            using (var installation = new Installation())
            {
                // The chosen file is written under Root, outside the updater folder, so the
                // installed license.xml can only come from a copy.
                installation.Activation.LicenseFile = installation.WriteFile("chosen.xml", "<License />");
                installation.Activation.InitEvents();

                installation.Activation.Activate();

                Assert.Equal(1, installation.Done);
                Assert.Empty(installation.Failures);
                Assert.Equal("<License />", File.ReadAllText(installation.InstalledLicense));
                AssertRunning(installation.Main, installation.WatchDog, installation.Backup);
                // The stub reports StartPercent before a change and TotalPercent after it. Main is
                // stopped between 0 and 30, then started between 40 and 50, and WatchDog is
                // started between 50 and 55. Backup ends Running yet adds no entry, and only Main
                // is stopped.
                Assert.Equal(
                    new[]
                    {
                        ("Stopping ServerCluster service done.", 0),
                        ("Stopping Main.", 0),
                        ("Main Stopped.", 30),
                        ("Copying License done.", 30),
                        ("Starting ServerCluster service.", 40),
                        ("Starting Main.", 40),
                        ("Main Running.", 50),
                        ("Starting WatchDog.", 50),
                        ("WatchDog Running.", 55),
                    },
                    installation.Progress);
            }
        }

        [Fact]
        public void ActivateWithoutAChosenLicenceFailsWithTheMainServiceStopped()
        {
            using (var installation = new Installation())
            {
                // Main is started first, so the Stopped status below shows that Activate stopped
                // it before failing on the unset LicenseFile.
                installation.Main.StartWithProgress(TimeSpan.Zero);

                installation.Activation.Activate();

                Assert.Equal(0, installation.Done);
                Assert.Single(installation.Failures);
                Assert.Equal(ServiceControllerStatus.Stopped, installation.Main.Status);
            }
        }

        [Fact]
        public void StartServiceStartsTheThreeServices()
        {
            using (var installation = new Installation())
            {
                // No licence is installed, yet all three services start and Done is raised once.
                installation.Activation.StartService();

                Assert.Equal(1, installation.Done);
                AssertRunning(installation.Main, installation.WatchDog, installation.Backup);
            }
        }

        [Theory]
        [InlineData(22)]
        [InlineData(0)]
        public void GettingStartFailsWithThePortalsRefusalAndInstallsNothing(int activationCodeFromMacAddress)
        {
            using (var installation = new Installation())
            using (Installation.StartPortal())
            {
                IActivationBiz activation = installation.Activation;
                activation.EmailAddress = Email;
                activation.Password = "secret";
                activation.SerialNumber = SerialNumber;
                activation.ActivationCode = 11;
                // With the MAC-based code at 22 or at 0, the refusal still names 11 and 33. So the
                // request posted to getLicense carries ActivationCode and ActivationCodeOld, and
                // the MAC-based code does not take their place.
                activation.ActivationCodeFromMacAddress = activationCodeFromMacAddress;
                activation.ActivationCodeOld = 33;

                activation.GettingStart(true);

                // Only the software-key step is reported before the refusal, and no service is
                // stopped or started.
                Assert.Equal(new[] { ("Getting software key done.", 0) }, installation.Progress);
                Assert.Equal(
                    new[] { "The licence portal refuses serial number SN-7 with activation code 11 and old activation code 33." },
                    installation.Failures);
                Assert.Equal(0, installation.Done);
                // After a refusal, no licence and neither account file exists.
                Assert.False(activation.HasLicense());
                Assert.False(File.Exists(Path.Combine(installation.ServerDir, "ADInfo", "Registry.txt")));
                Assert.False(File.Exists(Path.Combine(installation.ApplicationData, "ADInfo", "Registry.txt")));
            }
        }

        [Fact]
        public void GettingStartInstallsTheGivenLicenceSavesTheAccountAndStartsTheServices()
        {
            using (var installation = new Installation())
            using (Installation.StartPortal("{\"status\":0,\"licenseString\":\"<License />\"}"))
            {
                IActivationBiz activation = installation.Activation;
                activation.FirstName = "Ada";
                activation.LastName = "Lovelace";
                activation.EmailAddress = Email;
                activation.Password = "secret";

                activation.GettingStart(true);

                Assert.Empty(installation.Failures);
                Assert.Equal(1, installation.Done);
                Assert.Equal("<License />", File.ReadAllText(installation.InstalledLicense));
                Assert.Equal("Ada|Lovelace|ada@example.com|secret|True", File.ReadAllText(Path.Combine(installation.ServerDir, "ADInfo", "Registry.txt")));
                // The ApplicationData file starts with the email address and a CRLF and does not
                // contain the password in plain text.
                string account = File.ReadAllText(Path.Combine(installation.ApplicationData, "ADInfo", "Registry.txt"));
                Assert.StartsWith(Email + "\r\n", account);
                Assert.DoesNotContain("secret", account);
                AssertRunning(installation.Main, installation.WatchDog, installation.Backup);
            }
        }

        [Fact]
        public void GettingStartFailsWhenThePortalAnswersWithAnException()
        {
            using (var installation = new Installation())
            using (Installation.StartPortal("{\"status\":1,\"message\":\"The portal failed.\"}"))
            {
                installation.Activation.EmailAddress = Email;

                installation.Activation.GettingStart(true);

                Assert.Equal(new[] { "The portal failed." }, installation.Failures);
                Assert.Equal(0, installation.Done);
                Assert.False(installation.Activation.HasLicense());
            }
        }

        [Fact]
        public void PurchaseOnlineWithALicenceThatHasNoPurchaseUrlIsDone()
        {
            using (var installation = new Installation())
            {
                // The licence has a serial number but no purchase address.
                File.WriteAllText(installation.InstalledLicense, "<License><SerialNumber>SN-7</SerialNumber></License>");

                // The job reports one step at 0 and ends Done with no failure.
                installation.Activation.PurchaseOnline();

                Assert.Equal(new[] { ("Revert to purchase page.", 0) }, installation.Progress);
                Assert.Equal(1, installation.Done);
                Assert.Empty(installation.Failures);
            }
        }

        [Fact]
        public void VerifyReturnsThePortalsRefusalOrTheFailure()
        {
            using (var installation = new Installation())
            {
                installation.Activation.EmailAddress = Email;
                installation.Activation.Password = "secret";

                // Nothing listens at ActivationUrl yet, so Verify returns an unsuccessful result
                // with a message instead of throwing.
                VerifyResult unreachable = installation.Activation.Verify(true);
                Assert.False(unreachable.Successful);
                Assert.False(string.IsNullOrEmpty(unreachable.Message));

                using (Installation.StartPortal())
                {
                    VerifyResult refused = installation.Activation.Verify(true);
                    Assert.False(refused.Successful);
                    Assert.Equal("The licence portal refuses the account ada@example.com.", refused.Message);
                }
            }
        }

        [Fact]
        public void CopyLicenseInstallsTheFileThatHasLicenseThenFinds()
        {
            using (var installation = new Installation())
            {
                Assert.False(installation.Activation.HasLicense());

                installation.Activation.CopyLicense(installation.WriteFile("chosen.xml", "<License />"));
                Assert.True(installation.Activation.HasLicense());
                Assert.Equal("<License />", File.ReadAllText(installation.InstalledLicense));

                // Source and target are the same path here, and the installed content survives the
                // copy.
                installation.Activation.CopyLicense(installation.InstalledLicense);
                Assert.Equal("<License />", File.ReadAllText(installation.InstalledLicense));
            }
        }

        [Fact]
        public void VerifySerialNumberReturnsTheLastAttemptOrTheFailure()
        {
            using (var installation = new Installation())
            {
                IActivationBiz activation = installation.Activation;
                activation.SerialNumber = SerialNumber;
                activation.ActivationCode = 11;
                activation.ActivationCodeFromMacAddress = 22;
                activation.ActivationCodeOld = 33;

                // With no portal listening, the result is unsuccessful but still carries a
                // message.
                VerifySerialNumberResult unreachable = activation.VerifySerialNumber();
                Assert.False(unreachable.Successful);
                Assert.False(string.IsNullOrEmpty(unreachable.Message));

                using (Installation.StartPortal())
                {
                    VerifySerialNumberResult refused = activation.VerifySerialNumber();
                    Assert.False(refused.Successful);
                    // The codes are 11, a MAC-based 22 and an old 33, and the returned refusal
                    // names 33, the ActivationCodeOld value.
                    Assert.Equal("The licence portal refuses serial number SN-7 with activation code 33.", refused.Message);
                }
            }
        }

        [Fact]
        public void VerifySerialNumberWithoutActivateReturnsTheRefusalOrTheFailure()
        {
            using (var installation = new Installation())
            {
                installation.Activation.SerialNumber = SerialNumber;

                SingleProductLicenseInfo unreachable = installation.Activation.VerifySerialNumberWithoutActivate();
                Assert.False(unreachable.IsSuccessful);
                Assert.Equal(-1, unreachable.ActivationCode);
                Assert.False(string.IsNullOrEmpty(unreachable.Message));

                using (Installation.StartPortal())
                {
                    SingleProductLicenseInfo refused = installation.Activation.VerifySerialNumberWithoutActivate();
                    Assert.False(refused.IsSuccessful);
                    Assert.True(refused.IsExpired);
                    Assert.Equal(0, refused.ActivationCode);
                    Assert.Equal("The licence portal has no licence for serial number SN-7.", refused.Message);
                }
            }
        }
    }
}
