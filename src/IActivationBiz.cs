/*
 * Declares the contract for activating a product. Callers fill in the registration properties,
 * then call methods such as Verify, VerifySerialNumber or Activate, which take their input from
 * that shared state rather than from arguments. Progress, completion and failure are reported
 * through the three events.
 */
using System;
using Microsoft.Win32;
using PELDEBEX.Utils.Common;
using PELDEBEX.ServerCluster.Personal;
using System.Runtime.InteropServices;

namespace PELDEBEX.ServerCluster.Personal
{
    /// <summary>
    /// The interface extends IDisposable, so callers own each instance and should dispose it when
    /// done.
    /// </summary>
    public interface IActivationBiz : IDisposable
    {
        string FirstName { get; set; }
        string LastName { get; set; }
        string EmailAddress { get; set; }
        string Password { get; set; }
        /// <summary>
        /// Three separate int activation codes are kept, and each is passed on unchanged in the
        /// matching position of IPortal.GetLicense.
        /// </summary>
        int ActivationCode { get; set; }
        int ActivationCodeFromMacAddress { get; set; }
        int ActivationCodeOld { get; set; }
        string SerialNumber { get; set; }
        string CompanyName { get; set; }
        string Tel { get; set; }
        string Position { get; set; }
        string Address { get; set; }
        string City { get; set; }
        string Province { get; set; }
        string Country { get; set; }
        string ZipCode { get; set; }
        string LicenseFile { get; set; }
        string ServerInstallDir { get; set; }
        Guid ResellerId { get; set; }

        void Activate();

        void StartService();

        void GettingStart(bool isNew);

        void PurchaseOnline();

        /// <summary>
        /// The isNew flag selects between the new-user and returning-user checks, and the answer
        /// comes back as a VerifyResult.
        /// </summary>
        VerifyResult Verify(bool isNew);

        void InitEvents();

        bool HasLicense();

        void CopyLicense(string licenseFile);

        /// <summary>
        /// These events are declared for implementations to raise. The interface itself fixes
        /// neither their order nor whether each one fires.
        /// </summary>
        event EventHandler<ProgressEventArgs> ActivateProgress;
        event EventHandler<EventArgs> ActivateDone;
        event EventHandler<PELDEBEXFailedEventArgs> ActivateFailed;

        VerifySerialNumberResult VerifySerialNumber();
        SingleProductLicenseInfo VerifySerialNumberWithoutActivate();
    }
}
