/*
 * Runs license activation and service startup for the server product. Callers fill the public
 * properties with account and license data, then call one operation. GettingStart fetches a
 * license from the portal, copies it, stores the user and a registry entry, and starts the
 * services. Activate replaces the license file between a stop and a restart of the main service.
 * Each operation reports percentages through ActivateProgress and ends with ActivateDone, or
 * ActivateFailed instead of throwing. Progress from the main and watchdog controllers reaches
 * subscribers only after InitEvents has been called.
 */
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Security.Cryptography;
using System.Text;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.WindowsService;
using PELDEBEX.Utils.Common;
using PELDEBEX.Utils.Win32;

namespace PELDEBEX.ServerCluster.Personal
{
    public class ActivationBiz : IActivationBiz, IDisposable
    {
        /// <summary>
        /// Static, so every instance logs through one logger for this type.
        /// </summary>
        private static readonly ILogger _logger = AppLogger.CreateLogger(typeof(ActivationBiz));

        protected readonly IPortal m_portal;
        protected readonly IServiceController m_serviceController;
        protected readonly IServiceController m_watchDogServiceController;
        private readonly IServiceController _backupServiceController;
        protected readonly IUserDao m_userDao;
        protected readonly IRegistryDao m_registryDao;
        protected readonly IPurchaseOnline m_purchaseOnline;
        /// <summary>
        /// Guards only the lazy install-directory lookup in ServerInstallDir; the operations
        /// themselves take no lock.
        /// </summary>
        private readonly object _syncRoot;

        /// <summary>
        /// The service controllers belong to the caller; the portal, the account storage and the
        /// purchase page are this library's own.
        /// </summary>
        public ActivationBiz(IServiceController serviceController,
            IServiceController watchDogServiceController, IServiceController backupServiceController)
            : this(new Portal(new WindowsInstaller()), serviceController, watchDogServiceController,
                  backupServiceController, new UserDao(), new RegistryDao(), new PurchaseOnline())
        {
        }

        /// <summary>
        /// Dispose and InitEvents never touch the backup controller, so its lifetime and progress
        /// events stay with the caller.
        /// </summary>
        internal ActivationBiz(IPortal portal, IServiceController serviceController,
            IServiceController watchDogServiceController, IServiceController backupServiceController,
            IUserDao userDao, IRegistryDao registryDao, IPurchaseOnline purchaseOnline)
        {
            _syncRoot = new object();
            m_portal = portal;
            m_serviceController = serviceController;
            m_watchDogServiceController = watchDogServiceController;
            _backupServiceController = backupServiceController;
            m_userDao = userDao;
            m_registryDao = registryDao;
            m_purchaseOnline = purchaseOnline;
        }

        #region Properties
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Tried first by VerifySerialNumber, and sent together with the other two codes to
        /// GetLicense.
        /// </summary>
        public int ActivationCode { get; set; }
        /// <summary>
        /// A value of 0 makes VerifySerialNumber skip the attempt that would use this code.
        /// </summary>
        public int ActivationCodeFromMacAddress { get; set; }
        /// <summary>
        /// Last fallback in VerifySerialNumber, tried whenever the earlier attempts fail, even when
        /// its value is 0.
        /// </summary>
        public int ActivationCodeOld { get; set; }
        public string SerialNumber { get; set; }
        public string CompanyName { get; set; }
        public string Tel { get; set; }
        public string Position { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string Country { get; set; }
        public string ZipCode { get; set; }
        /// <summary>
        /// Read only by Activate, which hands it to the portal to copy; GettingStart copies the
        /// license the portal returns instead.
        /// </summary>
        public string LicenseFile { get; set; }
        public Guid ResellerId { get; set; }

        private string _serverInstallDir;

        public string ServerInstallDir
        {
            get
            {
                // The lookup runs on the first read, and again on later reads while it keeps
                // returning null; a non-null result is kept for the life of the instance.
                using (TimedLock.Lock(_syncRoot))
                {
                    if (_serverInstallDir == null)
                    {
                        // Uses its own installer object, not the one given to the portal, and asks
                        // for the install location of the server product code.
                        IWindowsInstaller windowInstaller = new WindowsInstaller();

                        _serverInstallDir = windowInstaller
                            .GetInstallLocation(new Guid(ServiceConfigurationInformation.ServerProductCode));
                    }
                }

                return _serverInstallDir;
            }
            // The setter skips the lock; assigning null makes the next read look the directory up
            // again.
            set => _serverInstallDir = value;
        }

        #endregion

        #region IActivationBiz Members

        /// <summary>
        /// Stops the main service, copies LicenseFile through the portal, then starts the main,
        /// watchdog and backup services in that order. Any exception ends the sequence and becomes
        /// ActivateFailed carrying only its message. Steps already done are not undone, so a failed
        /// copy leaves the main service stopped.
        /// </summary>
        public void Activate()
        {
            try
            {
                ProgressEventArgs progressEventArgs = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_StopService, Constants.ProductName), 0);
                OnActivateProgress(progressEventArgs);
                // The controllers are shared by every operation, so each call sets its own percent
                // window before running. Here the stop reports within 0 to 30, and the later
                // starts use 40 to 50, 50 to 55 and 56 to 60.
                m_serviceController.StartPercent = 0;
                m_serviceController.TotalPercent = 30;
                // The stop gets 10 seconds and must finish before the license is copied.
                m_serviceController.StopWithProgress(TimeSpan.FromSeconds(10));
                progressEventArgs = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_CopyLicense), 30);
                OnActivateProgress(progressEventArgs);
                m_portal.CopyLicense(LicenseFile);
                progressEventArgs = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_StartService, Constants.ProductName), 40);
                OnActivateProgress(progressEventArgs);
                m_serviceController.StartPercent = 40;
                m_serviceController.TotalPercent = 50;
                // The main service gets 30 seconds to start; the watchdog and backup get 6 seconds
                // each.
                m_serviceController.StartWithProgress(TimeSpan.FromSeconds(30d));
                m_watchDogServiceController.StartPercent = 50;
                m_watchDogServiceController.TotalPercent = 55;
                m_watchDogServiceController.StartWithProgress(TimeSpan.FromSeconds(6));
                _backupServiceController.StartPercent = 56;
                _backupServiceController.TotalPercent = 60;
                _backupServiceController.StartWithProgress(TimeSpan.FromSeconds(6));
                OnActivateDone(EventArgs.Empty);
            }
            catch (Exception e)
            {
                OnActivateFailed(new PELDEBEXFailedEventArgs(e.Message));
            }
        }

        /// <summary>
        /// Runs the same start sequence as the end of Activate without touching the license,
        /// spreading the windows over 0 to 90, 91 to 95 and 96 to 100.
        /// </summary>
        public void StartService()
        {
            try
            {
                ProgressEventArgs progressEventArgs = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_StartService, Constants.ProductName), 0);
                OnActivateProgress(progressEventArgs);
                m_serviceController.StartPercent = 0;
                m_serviceController.TotalPercent = 90;
                m_serviceController.StartWithProgress(TimeSpan.FromSeconds(30));
                m_watchDogServiceController.StartPercent = 91;
                m_watchDogServiceController.TotalPercent = 95;
                m_watchDogServiceController.StartWithProgress(TimeSpan.FromSeconds(6));
                _backupServiceController.StartPercent = 96;
                _backupServiceController.TotalPercent = 100;
                _backupServiceController.StartWithProgress(TimeSpan.FromSeconds(6));
                OnActivateDone(EventArgs.Empty);
            }
            catch (Exception e)
            {
                OnActivateFailed(new PELDEBEXFailedEventArgs(e.Message));
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace the whole flow. Every property is sent to the portal,
        /// and the license it returns, not LicenseFile, is copied. The user and registry entry are
        /// then written and the services started. This is the only operation that logs its
        /// exception before raising ActivateFailed.
        /// </summary>
        public virtual void GettingStart(bool isNew)
        {
            try
            {
                ProgressEventArgs progressEventArgs = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_GetLicense), 0);
                OnActivateProgress(progressEventArgs);
                string licenseFile = m_portal.GetLicense(isNew, ResellerId, FirstName, LastName, EmailAddress, Password,
                    ActivationCode, ActivationCodeFromMacAddress, ActivationCodeOld, SerialNumber,
                    Address, City, Province, Country, CompanyName, Position, Tel, ZipCode);
                progressEventArgs = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_CopyLicense), 10);
                OnActivateProgress(progressEventArgs);
                m_portal.CopyLicense(licenseFile);
                progressEventArgs = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_CreateUser), 15);
                OnActivateProgress(progressEventArgs);
                // The first read of ServerInstallDir may run the installer lookup here, inside the
                // try, so a lookup failure also ends as ActivateFailed.
                m_userDao.Save(ServerInstallDir, FirstName, LastName, EmailAddress, Password);
                progressEventArgs = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_UpdateRegistry), 25);
                OnActivateProgress(progressEventArgs);
                // The registry entry is keyed by the e-mail address and stores the password after
                // Encryption.EncryptRegistry.
                m_registryDao.Create(EmailAddress, Encryption.EncryptRegistry(Password));
                progressEventArgs = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_StartService, Constants.ProductName), 30);
                OnActivateProgress(progressEventArgs);
                // The main service gets 15 seconds to start here, half of what Activate and
                // StartService allow.
                m_serviceController.StartPercent = 30;
                m_serviceController.TotalPercent = 60;
                m_serviceController.StartWithProgress(TimeSpan.FromSeconds(15));
                m_watchDogServiceController.StartPercent = 61;
                m_watchDogServiceController.TotalPercent = 65;
                m_watchDogServiceController.StartWithProgress(TimeSpan.FromSeconds(6));
                _backupServiceController.StartPercent = 66;
                _backupServiceController.TotalPercent = 70;
                _backupServiceController.StartWithProgress(TimeSpan.FromSeconds(6));
                OnActivateDone(EventArgs.Empty);
            }
            catch (Exception e)
            {
                _logger.LogError(e, nameof(GettingStart));
                OnActivateFailed(new PELDEBEXFailedEventArgs(e.Message));
            }
        }

        /// <summary>
        /// Unlike the operations, this raises no events and catches nothing, so portal exceptions
        /// reach the caller.
        /// </summary>
        public void CopyLicense(string licenseFile)
        {
            m_portal.CopyLicense(licenseFile);
        }

        /// <summary>
        /// Raises one progress event at 0, then ActivateDone once Purchase returns, or
        /// ActivateFailed with the exception message.
        /// </summary>
        public void PurchaseOnline()
        {
            try
            {
                ProgressEventArgs progressEventArgs = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_StartPurchase), 0);
                OnActivateProgress(progressEventArgs);
                m_purchaseOnline.Purchase();
                OnActivateDone(EventArgs.Empty);
            }
            catch (Exception e)
            {
                OnActivateFailed(new PELDEBEXFailedEventArgs(e.Message));
            }
        }

        /// <summary>
        /// Sends EmailAddress and Password; an exception becomes an unsuccessful result carrying
        /// its message, so callers only need to check Successful.
        /// </summary>
        public VerifyResult Verify(bool isNew)
        {
            try
            {
                return m_portal.Verify(isNew, EmailAddress, Password);
            }
            catch (Exception ex)
            {
                return new VerifyResult
                {
                    Successful = false,
                    Message = ex.Message
                };
            }
        }

        /// <summary>
        /// No catch, so portal exceptions reach the caller.
        /// </summary>
        public bool HasLicense()
        {
            return m_portal.HasLicense();
        }

        public event EventHandler<ProgressEventArgs> ActivateProgress;
        public event EventHandler<EventArgs> ActivateDone;
        public event EventHandler<PELDEBEXFailedEventArgs> ActivateFailed;

        /// <summary>
        /// Tries up to three codes with the same serial and the fixed "HW1" argument, and returns
        /// the last result. Example: if ActivationCode fails and ActivationCodeFromMacAddress is 0,
        /// the second call is skipped and ActivationCodeOld is tried. If ActivationCode succeeds,
        /// no further call is made. An exception from any call becomes an unsuccessful result
        /// carrying its message.
        /// </summary>
        public VerifySerialNumberResult VerifySerialNumber()
        {
            try
            {
                var resultVerifySerialNumber =
                       m_portal.VerifySerialNumber(SerialNumber, ActivationCode, "HW1");

                if (!resultVerifySerialNumber.Successful && ActivationCodeFromMacAddress != 0)
                {
                    _logger.LogInformation(
                        $"Verify serial with ActivationCode doesn't successfull, start verify second with ActivationCodeFromMacAddress value {ActivationCodeFromMacAddress}");
                    resultVerifySerialNumber =
                       m_portal.VerifySerialNumber(SerialNumber, ActivationCodeFromMacAddress, "HW1");
                }
                if (!resultVerifySerialNumber.Successful)
                {

                    // When the MAC-based attempt was skipped, this message still names it.
                    _logger.LogInformation($"Verify serial with ActivationCodeFromMacAddress doesn't successfull, start verify third with ActivationCodeOld value {ActivationCodeOld}");
                    resultVerifySerialNumber =
                       m_portal.VerifySerialNumber(SerialNumber, ActivationCodeOld, "HW1");
                }
                return resultVerifySerialNumber;
            }
            catch (Exception ex)
            {
                return new VerifySerialNumberResult
                {
                    Successful = false,
                    Message = ex.Message
                };
            }
        }

        /// <summary>
        /// Checks the serial alone, with no activation code; an exception becomes a failed info
        /// object with -1 as its third argument and the exception message.
        /// </summary>
        public SingleProductLicenseInfo VerifySerialNumberWithoutActivate()
        {
            try
            {
                return m_portal.VerifySerialNumber(SerialNumber);
            }
            catch (Exception ex)
            {
                return new SingleProductLicenseInfo(false, false, -1, false, ex.Message);
            }
        }

        /// <summary>
        /// Suppresses finalization first, then disposes the main and watchdog controllers; a second
        /// call disposes them again.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        /// <summary>
        /// Subscribes the same forwarder to the main and watchdog controllers. Each call adds
        /// another subscription, so calling it twice makes every progress report arrive twice.
        /// </summary>
        public void InitEvents()
        {
            if (m_serviceController != null)
                m_serviceController.Progress += m_serviceController_Progress;
            if (m_watchDogServiceController != null)
                m_watchDogServiceController.Progress += m_serviceController_Progress;
        }

        #endregion

        /// <summary>
        /// The finalizer passes false, so the controllers are not touched from the finalizer
        /// thread.
        /// </summary>
        ~ActivationBiz()
        {
            Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            lock (this)
            {
                if (disposing)
                {
                    m_serviceController?.Dispose();
                    m_watchDogServiceController?.Dispose();
                }
            }
        }

        /// <summary>
        /// Re-raises controller progress unchanged, with this object as the sender instead of the
        /// controller.
        /// </summary>
        private void m_serviceController_Progress(object sender, ProgressEventArgs e)
        {
            OnActivateProgress(e);
        }

        #region Methods

        /// <summary>
        /// Does nothing when there are no subscribers; inside the operations, a handler that throws
        /// ends the operation through its catch.
        /// </summary>
        protected void OnActivateProgress(ProgressEventArgs e)
        {
            ActivateProgress?.Invoke(this, e);
        }

        protected void OnActivateFailed(PELDEBEXFailedEventArgs e)
        {
            ActivateFailed?.Invoke(this, e);
        }

        protected void OnActivateDone(EventArgs e)
        {
            ActivateDone?.Invoke(this, e);
        }

        #endregion
    }
}
