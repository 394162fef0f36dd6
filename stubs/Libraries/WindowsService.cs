// Replaces the maker's library of the namespace PELDEBEX.Library.WindowsService, which is not to
// be had: the contract of a service controller and the server's product code.
using System;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Library.WindowsService
{
    /// <summary>
    /// Starts and stops one Windows service, reporting progress between StartPercent and
    /// TotalPercent.
    /// </summary>
    public interface IServiceController : IDisposable
    {
        int StartPercent { get; set; }

        int TotalPercent { get; set; }

        void StartWithProgress(TimeSpan timeout);

        void StopWithProgress(TimeSpan timeout);

        event EventHandler<ProgressEventArgs> Progress;
    }

    public static class ServiceConfigurationInformation
    {
        public const string ServerProductCode = "{F4978D3F-D90D-4F7D-8E12-B82D5EAD8D88}";
    }
}
