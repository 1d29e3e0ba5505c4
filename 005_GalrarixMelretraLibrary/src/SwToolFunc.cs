using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Galrarix.Melretra.Library
{
    public class SwToolFunc
    {
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern IntPtr SetForegroundWindow(IntPtr hwnd);

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        /// <summary>
        /// 记录当前所运行的插件软件进程
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, Process> ToolProcessQue = new System.Collections.Generic.Dictionary<string, Process>();

        /// <summary>
        /// ShowWindow command for showing a window in its normal state.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;

        /// <summary>
        /// 注册sw组件
        /// </summary>
        public static void RegisterSwTool()
        {
            // The view follows the OS bitness, not the process bitness, so a 32-bit process still
            // reaches the 64-bit hive.
            using (Microsoft.Win32.RegistryKey localKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Environment.Is64BitOperatingSystem ? Microsoft.Win32.RegistryView.Registry64 : Microsoft.Win32.RegistryView.Registry32))
            {
                try
                {
                    // Deletes the key with its subkeys; throws if the key is missing, and the
                    // exception is ignored so installation always runs.
                    localKey.DeleteSubKeyTree(@"CLSID\{3235C0ED-CF78-4E7F-9F41-A996C4C7A8E4}");
                }
                catch
                {

                }
            }
            ProcessStartInfo info = new ProcessStartInfo
            {
                FileName = Path.Combine(Common.StartupPath, "Install.bat"),
                UseShellExecute = true,
                Verb = "runas"
            };
            try
            {
                Process.Start(info);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 运行插件
        /// </summary>
        /// <param name="softKey"></param>
        /// <param name="softFilePath">插件绝对路径</param>
        public static void RunPlugin(string softKey, string softFilePath, string swProcessId = "")
        {
            // Only one process per softKey; a running one is brought to the front instead of
            // starting another. The queue is locked, since Exited changes it on a pool thread.
            lock (ToolProcessQue)
            {
                if (!ToolProcessQue.ContainsKey(softKey))
                {
                    // The package is applied before each start, so a new version takes effect on next
                    // launch.
                    SwToolFile.ToolUpdate(softKey);
                    ToolProcessOpen(softKey, softFilePath);
                }
                else
                {
                    ToolProcessActive(ToolProcessQue[softKey]);
                }
            }
        }

        private static bool ToolProcessActive(Process process)
        {
            try
            {
                IntPtr handle = process.MainWindowHandle;
                // A process with no main window yet has a zero handle and is not activated.
                if ((int)handle > 0)
                {
                    if (ShowWindowAsync(handle, SW_SHOWNORMAL))
                    {
                        SetForegroundWindow(handle);
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 运行插件软件
        /// </summary>
        /// <param name="softKey"></param>
        /// <param name="softFilePath"></param>
        private static void ToolProcessOpen(string softKey, string softFilePath)
        {
            // A leading slash means a path relative to the startup folder, e.g. "\\a\\b.exe"
            // becomes StartupPath minus its trailing slash plus "\\a\\b.exe"; where "/" is the root of
            // absolute paths (Linux), only "\\" leads a relative one.
            if (softFilePath.StartsWith("\\") || softFilePath.StartsWith("/") && Path.DirectorySeparatorChar == '\\')
                softFilePath = Common.StartupPath.TrimEnd('\\') + softFilePath;
            if (!File.Exists(softFilePath))
            {
                MessageBox.Show("未找到该插件，请确认是否已删除");
                return;
            }

            Process p = Process.Start(softFilePath.Replace('\\', Path.DirectorySeparatorChar));
            // Needed so Exited fires and the entry is removed from ToolProcessQue.
            p.EnableRaisingEvents = true;
            p.Exited += ToolProcessExit;

            ToolProcessQue[softKey] = p;
        }

        /// <summary>
        /// 记录插件软件状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private static void ToolProcessExit(object sender, EventArgs eventArgs)
        {
            // Runs on a thread-pool thread, so under the lock RunPlugin takes.
            var process = sender as Process;
            lock (ToolProcessQue)
            {
                var items = ToolProcessQue.ToList().Where(x => x.Value.Id == process.Id);
                if (items != null && items.Count() > 0)
                {
                    ToolProcessQue.Remove(items.First().Key);
                }
            }
        }
    }
}
