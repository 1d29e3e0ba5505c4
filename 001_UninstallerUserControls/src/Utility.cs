using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
            return MainExeProcesses().Length > 0;
        }

        public static void KillMainExe()
        {
            foreach (Process process in MainExeProcesses())
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        /// <summary>
        /// The client's processes: by name, or (Mono names every program mono-sgen) a process
        /// whose command line runs the client's exe.
        /// </summary>
        private static Process[] MainExeProcesses()
        {
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Config.MainExeName))
                .Concat(Process.GetProcesses().Where(RunsMainExe)).ToArray();
        }

        private static bool RunsMainExe(Process process)
        {
            try
            {
                string program = File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0').Skip(1).FirstOrDefault(a => !a.StartsWith("-"));
                return Path.GetFileName(program ?? "") == Config.MainExeName;
            }
            catch (IOException) { return false; }
        }

        public static void UIInvokeRequired(Control c, Action a)
        {
            if (c.InvokeRequired) c.Invoke(a);
            else a();
        }
    }
}
