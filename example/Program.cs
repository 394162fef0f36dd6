/*
 * Runs one licence activation from the command line: it builds ActivationBiz over three service
 * controllers, prints its progress, done and failed events, fills in the account and codes from
 * six arguments, then calls Verify and GettingStart.
 */
using System;
using PELDEBEX.Library.WindowsService;
using PELDEBEX.ServerCluster.Personal;

namespace Example
{
    /// <summary>
    /// Activates the customer's licence through the portal that ActivationUrl in App.config names.
    /// Arguments: e-mail address, password, serial number, activation code, activation code from
    /// the MAC address, old activation code.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Constants.ProductName = "ServerCluster";
            using (IActivationBiz activation = new ActivationBiz(
                new ServiceController("ServerCluster"), new ServiceController("WatchDog"), new ServiceController("Backup")))
            {
                activation.InitEvents();
                // The alignment pads the percent to three characters, so 5 prints as "  5% " and
                // 100 as "100% ".
                activation.ActivateProgress += (sender, e) => Console.WriteLine($"{e.Percent,3}% {e.Message}");
                activation.ActivateDone += (sender, e) => Console.WriteLine("Activation done.");
                activation.ActivateFailed += (sender, e) => Console.WriteLine("Activation failed: " + e.Message);

                // Fewer than six arguments throws IndexOutOfRangeException, and a non-numeric code
                // makes int.Parse throw FormatException; either way the using block still disposes
                // the activation.
                activation.EmailAddress = args[0];
                activation.Password = args[1];
                activation.SerialNumber = args[2];
                activation.ActivationCode = int.Parse(args[3]);
                activation.ActivationCodeFromMacAddress = int.Parse(args[4]);
                activation.ActivationCodeOld = int.Parse(args[5]);

                VerifyResult verifyResult = activation.Verify(true);
                Console.WriteLine($"Verify: successful {verifyResult.Successful}, {verifyResult.Message}");
                activation.GettingStart(true);
            }
        }
    }
}
