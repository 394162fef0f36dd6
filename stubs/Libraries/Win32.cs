// Replaces the maker's library of the namespace PELDEBEX.Utils.Win32, which is not to be had:
// the Windows Installer look-up reads the product's uninstall entry from the registry instead.
using System;
using Microsoft.Win32;

namespace PELDEBEX.Utils.Win32
{
    public interface IWindowsInstaller
    {
        string GetInstallLocation(Guid productCode);
    }

    public class WindowsInstaller : IWindowsInstaller
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

        /// <summary>
        /// The folder the installer put the product in, or string.Empty when it is not installed.
        /// </summary>
        public string GetInstallLocation(Guid productCode)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(UninstallKey + productCode.ToString("B").ToUpperInvariant()))
            {
                return key?.GetValue("InstallLocation") as string ?? string.Empty;
            }
        }
    }

    public static class ProductCodes
    {
        public const string UpdaterProduct = "{54631AD6-CEE1-4EDF-BF57-9F153F872064}";
    }
}
