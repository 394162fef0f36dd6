/*
 * Drives license activation for the PostureDoc product through the ActivationBiz base class. The
 * constructor supplies a PostureDocPortal, three empty service controllers and the data helpers.
 * GettingStartWithAffiliate then fetches a license for the stored user and affiliate fields,
 * copies it into place, and raises progress, done or failed events.
 */
using System;
using PELDEBEX.Library.CommonLibrary;
using PELDEBEX.Library.WindowsService;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Personal;
using PELDEBEX.ServerCluster.Personal.Properties;

namespace PELDEBEX.ServerCluster.Personal
{
    public class PostureDocActivationBiz : ActivationBiz
    {
        public PostureDocActivationBiz()
            : base(new PostureDocPortal(),
                   new EmptyServiceController(),
                   new EmptyServiceController(),
                   new EmptyServiceController(),
                   new UserDao(),
                   new RegistryDao(),
                   new PurchaseOnline())
        {
        }

        public override void GettingStartWithAffiliate(bool isNew)
        {
            // Progress is raised at 0, 30, 75 and 95 percent in that order, followed by the done
            // event. Any exception from fetching or copying stops the sequence and is reported
            // once through the failed event, carrying only its message.
            try
            {
                ProgressEventArgs progressEvent = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_GetLicense), 0);
                OnActivateProgress(progressEvent);
                // The returned path points to the freshly written license file, which CopyLicense
                // then uses as its source.
                string filePath = m_portal.GetLicense(isNew, this.AffiliateGUID, FirstName, LastName, EmailAddress, Password,
                                                      ActivationCode, SerialNumber, Address, City, Province, Country, CompanyName, Position, Tel, ZipCode);

                progressEvent = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_CopyLicense), 30);
                OnActivateProgress(progressEvent);
                m_portal.CopyLicense(filePath);

                progressEvent = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_StartService), 75);
                OnActivateProgress(progressEvent);

                progressEvent = new ProgressEventArgs(LanguageService.GetString(StringResources.Progress_Message_UpdateRegistry), 95);
                OnActivateProgress(progressEvent);

                OnActivateDone(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                OnActivateFailed(new PELDEBEXFailedEventArgs(ex.Message));
            }
        }
    }
}
