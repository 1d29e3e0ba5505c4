using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Uninstaller
{
    public static class Utility
    {
        /// <summary>
        /// Raised on the caller's thread for every state change of the wizard.
        /// </summary>
        public static event Action<UnInstallState, string> UnInstallerStateEvent;

        /// <summary>
        /// The install folder, which is the uninstaller's own folder.
        /// </summary>
        public static string StartupPath = Application.StartupPath;

        public static void UnInstallerState(UnInstallState state, string info)
        {
            UnInstallerStateEvent?.Invoke(state, info);
        }

        public static bool IsHasMainExeRunning()
        {
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Config.MainExeName)).Length > 0;
        }

        public static void KillMainExe()
        {
            foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Config.MainExeName)))
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        public static void UIInvokeRequired(Control c, Action a)
        {
            if (c.InvokeRequired) c.Invoke(a);
            else a();
        }
    }
}
