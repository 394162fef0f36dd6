// A plain stand-in for the Windows service control manager, which does not exist here: it starts
// and stops nothing but keeps the service's state and reports progress as a real controller would.
using System;
using System.ServiceProcess;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Library.WindowsService
{
    public class ServiceController : IServiceController
    {
        private readonly string _serviceName;

        public ServiceController(string serviceName)
        {
            _serviceName = serviceName;
            Status = ServiceControllerStatus.Stopped;
        }

        public int StartPercent { get; set; }

        public int TotalPercent { get; set; }

        public ServiceControllerStatus Status { get; private set; }

        public event EventHandler<ProgressEventArgs> Progress;

        public void StartWithProgress(TimeSpan timeout)
        {
            Change("Starting", ServiceControllerStatus.Running);
        }

        public void StopWithProgress(TimeSpan timeout)
        {
            Change("Stopping", ServiceControllerStatus.Stopped);
        }

        public void Dispose()
        {
        }

        private void Change(string action, ServiceControllerStatus status)
        {
            Progress?.Invoke(this, new ProgressEventArgs(action + " " + _serviceName + ".", StartPercent));
            Status = status;
            Progress?.Invoke(this, new ProgressEventArgs(_serviceName + " " + status + ".", TotalPercent));
        }
    }
}
