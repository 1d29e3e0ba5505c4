using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// 功能重写
    /// </summary>
    public class SwToolFunc
    {

        /// <summary>
        /// Value 1 passed to ShowWindowAsync as the show command.
        /// </summary>
        const int SW_SHOWNORMAL = 1;

        #region 激活进程窗口
        /// <summary>
        /// Declared returning IntPtr although the result is never read.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern IntPtr SetForegroundWindow(IntPtr hwnd);

        [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        #endregion


        /// <summary>
        /// 进程队列
        /// </summary>
        private static Dictionary<string, Process> ToolProcessQue = new Dictionary<string, Process>();

        /// <summary>
        /// 启动
        /// </summary>
        /// <param name="softFilePath">文件路径</param>
        /// <param name="swProcessId">SW进程ID：区分不同窗口的插件</param>
        public static void RunPlugin(string softKey, string softFilePath, string swProcessId = "")
        {
            // The queue is locked, since Exited changes it on a pool thread.
            lock (ToolProcessQue)
            {
                //如果进程队列里不存在，则启动进程
                if (!ToolProcessQue.ContainsKey(softKey))
                {
                    //文件检查
                    SwToolFile.ToolUpdate(softKey);
                    // Keyed by softKey only; swProcessId is not used, so one running copy per key is
                    // shared by all callers in this add-in.
                    ToolProcessOpen(softKey, softFilePath);
                }
                else
                {
                    // The key is removed only when the Exited event fires, so until then a second
                    // start just tries to activate the existing window.
                    ToolProcessActive(ToolProcessQue[softKey]);
                }
            }
        }

        #region  进程激活
        /// <summary>
        /// 进程激活
        /// </summary>
        /// <param name="process"></param>
        /// <returns></returns>
        private static bool ToolProcessActive(Process process)
        {
            try
            {
                IntPtr handle = process.MainWindowHandle;
                // A zero handle means the process has no main window yet or has hidden it;
                // activation is skipped.
                if ((long)handle > 0)
                {
                    // Restores or shows the window first; it is brought to the front only if that
                    // call reports success.
                    if (ShowWindowAsync(handle, SW_SHOWNORMAL))
                    {
                        SetForegroundWindow(handle);
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion


        /// <summary>
        /// 进程打开
        /// </summary>
        /// <param name="softKey">工具KEY</param>
        /// <param name="softFilePath">文件路径</param>
        private static void ToolProcessOpen(string softKey, string softFilePath)
        {
            // A leading backslash marks a path relative to the add-in's startup folder, e.g.
            // "\Plugin\a.exe" becomes StartupPath + "\Plugin\a.exe"; so does a leading slash where
            // "\" is the separator (on Linux "/" is the root of absolute paths).
            if (softFilePath.StartsWith("\\") || softFilePath.StartsWith("/") && Path.DirectorySeparatorChar == '\\') softFilePath = SwAddinConst.StartupPath.TrimEnd('\\') + softFilePath;
            if (!File.Exists(softFilePath))
            {
                MessageBox.Show("未找到该插件，请确认是否已删除");
                return;
            }
            // Process.Start can return null when no new process is started, which would throw on
            // the next line.
            var process = Process.Start(softFilePath.Replace('\\', Path.DirectorySeparatorChar));
            process.EnableRaisingEvents = true;
            process.Exited += ToolProcessExit;
            // The process is only queued after a successful start, so a missing file lets the next
            // call try again.
            ToolProcessQue[softKey] = process;
        }

        /// <summary>
        /// 启动后退出，清除队列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ToolProcessExit(object sender, EventArgs e)
        {
            //获取退出的进程
            var process = sender as Process;
            // Runs on the thread that raises Exited, not necessarily the UI thread, so under the
            // lock RunPlugin takes.
            lock (ToolProcessQue)
            {
                //取队列中的当前进程
                var findarr = ToolProcessQue.ToList().Where(x => x.Value.Id == process.Id);
                //如果在队列中存在，则从队列中移除
                if (findarr != null && findarr.Count() > 0)
                {
                    ToolProcessQue.Remove(findarr.First().Key);
                }
            }
        }

    }
}
