using Microsoft.Win32;

namespace Uninstaller
{
    public static class RegistryIO
    {
        public const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + Config.ProductName;

        /// <summary>
        /// Removes the product's entry of the Windows Uninstall list; a missing entry is no error.
        /// </summary>
        public static void DeleteUninstall()
        {
            Registry.LocalMachine.DeleteSubKeyTree(UninstallKey, false);
        }
    }
}
