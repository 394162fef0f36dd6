using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using LicensePortal;
using Microsoft.Win32;
using PELDEBEX.Library.WindowsService;
using PELDEBEX.Utils.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELDEBEX.ServerCluster.Personal.Tests
{
    /// <summary>
    /// An installed product as the activation sees it: the updater's and the server's folders in
    /// temporary folders, named in the test run's own registry, ApplicationData in another
    /// temporary folder, and ActivationBiz made as a caller makes it, its events recorded.
    /// </summary>
    internal sealed class Installation : IDisposable
    {
        public const string ProductName = "ServerCluster";

        static Installation()
        {
            // Mono keeps the registry in this folder, read at its first use.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));
        }

        public Installation()
        {
            Root = Path.Combine(Path.GetTempPath(), "activation-" + Guid.NewGuid());
            UpdaterDir = Directory.CreateDirectory(Path.Combine(Root, "updater")).FullName;
            ServerDir = Directory.CreateDirectory(Path.Combine(Root, "server")).FullName;
            Directory.CreateDirectory(Path.Combine(ServerDir, "ADInfo"));
            ApplicationData = Directory.CreateDirectory(Path.Combine(Root, "config")).FullName;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ApplicationData);
            SetInstallLocation(ProductCodes.UpdaterProduct, UpdaterDir);
            SetInstallLocation(ServiceConfigurationInformation.ServerProductCode, ServerDir);

            Constants.ProductName = ProductName;
            Activation = new ActivationBiz(Main, WatchDog, Backup);
            Activation.ActivateProgress += (sender, e) => Progress.Add((e.Message, e.Percent));
            Activation.ActivateDone += (sender, e) => Done++;
            Activation.ActivateFailed += (sender, e) => Failures.Add(e.Message);
        }

        public string Root { get; }

        public string UpdaterDir { get; }

        public string ServerDir { get; }

        public string ApplicationData { get; }

        public ServiceController Main { get; } = new ServiceController("Main");

        public ServiceController WatchDog { get; } = new ServiceController("WatchDog");

        public ServiceController Backup { get; } = new ServiceController("Backup");

        public IActivationBiz Activation { get; }

        public List<(string Message, int Percent)> Progress { get; } = new List<(string, int)>();

        public int Done { get; private set; }

        public List<string> Failures { get; } = new List<string>();

        public string InstalledLicense => Path.Combine(UpdaterDir, "license.xml");

        /// <summary>
        /// The licence portal stand-in, listening where the test project's App.config points Portal.
        /// </summary>
        public static IDisposable StartPortal()
        {
            return new LicensePortalServer(ConfigurationManager.AppSettings["ActivationUrl"] + "/");
        }

        /// <summary>
        /// A portal that gives every request the same JSON answer, for the answers that the
        /// stand-in never gives, listening where the test project's App.config points Portal.
        /// </summary>
        public static IDisposable StartPortal(string answer)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(ConfigurationManager.AppSettings["ActivationUrl"] + "/");
            listener.Start();
            byte[] body = Encoding.UTF8.GetBytes(answer);
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception) when (!listener.IsListening)
                    {
                        return;
                    }

                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        public string WriteFile(string name, string content)
        {
            string path = Path.Combine(Root, name);
            File.WriteAllText(path, content);
            return path;
        }

        public void Dispose()
        {
            Activation.Dispose();
            Directory.Delete(Root, true);
        }

        private static void SetInstallLocation(string productCode, string folder)
        {
            string keyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + new Guid(productCode).ToString("B").ToUpperInvariant();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
            {
                key.SetValue("InstallLocation", folder);
            }
        }
    }
}
