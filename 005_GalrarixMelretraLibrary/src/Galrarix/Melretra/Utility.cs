/*
 * Helpers around the external client program and local files: finding the client process by name,
 * also under Mono on Linux through /proc; asking a running client to open or starting it; reading
 * the stored login and proxy; saving images as BMP files and turning them into PNG data URIs and
 * back; making text usable as a Windows file name; restarting into another program; and listing
 * local network endpoints in use. The process checks rely on Common.ProcessName and
 * Common.ExeName, and the stored values come from Galrarix.WinForm.Storge under the keys "login"
 * and "proxy".
 */
using Galrarix.WinForm.Net;
using Galrarix.Melretra.Library;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace Galrarix.Melretra
{
    /// <summary>
    /// Shape of the JSON stored under "login"; GetLoginInfo fills it by property name.
    /// </summary>
    public class UserInfo
    {
        public string UserID { get; set; }
        public string UserMdt { get; set; }

        public string NickName { get; set; }
        public string UserName { get; set; }
        public string UserLogo { get; set; }
        public string CompID { get; set; }
        public string CompName { get; set; }
        public string CompLogo { get; set; }
        public string Token { get; set; }
    }

    public class Utility
    {
        public static bool IsMdYunLogined { get; set; } = false;

        /// <summary>
        /// 获取客户端进程ID
        /// </summary>
        /// <returns></returns>
        public static string IsMdYunOpened()
        {
            // Returns the first matching process id as text, or an empty string when none runs, so
            // callers test the result with string.IsNullOrEmpty.
            var processes = GetProcessesByName(Common.ProcessName);
            if (!processes.Any()) return string.Empty;
            return processes[0].Id.ToString();
        }

        /// <summary>
        /// The processes of that name. Mono names every program it runs mono-sgen, so, where none has the name,
        /// the processes whose command line (/proc/&lt;pid&gt;/cmdline) runs name.exe.
        /// </summary>
        public static Process[] GetProcessesByName(string name)
        {
            // On Windows the plain lookup by name is used; only when it finds nothing and a /proc
            // folder exists are the command lines of all processes scanned.
            var processes = Process.GetProcessesByName(name);
            return processes.Length > 0 || !Directory.Exists("/proc") ? processes : Process.GetProcesses().Where(p =>
            {
                // cmdline holds arguments separated by NUL; a process matches when any argument's
                // file name equals name + ".exe", ignoring case, e.g. "mono" then
                // "/opt/x/name.exe". A process whose file can't be read counts as no match.
                try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0').Any(a => Path.GetFileName(a).Equals(name + ".exe", StringComparison.OrdinalIgnoreCase)); }
                catch { return false; }
            }).ToArray();
        }

        /// <summary>
        /// 打开客户端
        /// </summary>
        public static void OpenMdYunClient(string key)
        {
            try
            {
                // Sent before the start check, so a client that is already running gets the key; a
                // failed send is ignored and the check still runs.
                LocalChannel.SendMessage(ChannelName.SwToMelretra, key, -1, null, null);
            }
            catch { }

            // The executable beside this assembly is started only when no client process exists; a
            // failed start is ignored.
            if (string.IsNullOrEmpty(IsMdYunOpened()))
            {
                var info = new ProcessStartInfo
                {
                    FileName = Path.Combine(Common.StartupPath, Common.ExeName),
                    UseShellExecute = true,
                };
                try
                {
                    Process.Start(info);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 是否允许调试模式
        /// </summary>
        /// <returns></returns>
        public static bool IsAllowDebug()
        {
            // Debug mode is on exactly when that DLL sits in the startup folder.
            return File.Exists(Path.Combine(Common.StartupPath, "Galrarix.Melretra.RunDb.dll"));
        }

        /// <summary>
        /// 获取登录信息
        /// </summary>
        /// <returns></returns>
        public static UserInfo GetLoginInfo()
        {
            // Callers get null when not logged in (nothing or an empty value stored).
            var info = Galrarix.WinForm.Storge.GetValue("login", "");
            return string.IsNullOrEmpty(info) ? null : JsonConvert.DeserializeObject<UserInfo>(info);
        }

        /// <summary>
        /// 接受客户端的代理设置
        /// </summary>
        /// <returns></returns>
        public static WinForm.ProxyInfo GetMdYunProxy()
        {
            // Returns no proxy unless the client process is running, even when a stored value
            // exists.
            var processes = GetProcessesByName(Common.ProcessName);
            if (!processes.Any()) return null;
            var json = Galrarix.WinForm.Storge.GetValue("proxy", "");
            if (string.IsNullOrEmpty(json)) return null;
            return Newtonsoft.Json.JsonConvert.DeserializeObject<WinForm.ProxyInfo>(json);
        }


        /// <summary>
        /// 将jpg转换为bmp
        /// </summary>
        /// <param name="jpgFilePath"></param>
        /// <param name="bmpFilePath"></param>
        public static void JpgToBmp(string jpgFilePath, string bmpFilePath, int width = 0, int height = 0, bool isDeleteJpg = false)
        {
            using (var img = Image.FromFile(jpgFilePath))
            {
                // Resizes only when both sizes are positive; GetThumbnailImage scales to exactly
                // width by height, so the aspect ratio is not kept. Otherwise the image is saved
                // at its own size.
                if (width > 0 && height > 0)
                {
                    using (var thumb = img.GetThumbnailImage(width, height, null, IntPtr.Zero))
                    {
                        thumb.Save(bmpFilePath, ImageFormat.Bmp);
                    }
                }
                else
                {

                    img.Save(bmpFilePath, ImageFormat.Bmp);

                }
            }
            // The source is deleted only after the using block disposes the image, since
            // Image.FromFile keeps the file locked while the image lives; a failed delete is
            // ignored.
            if (isDeleteJpg)
            {
                try
                {
                    File.Delete(jpgFilePath);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// 图片转64位字符
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static string BmpToBase64(Bitmap bmp)
        {
            string base64;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The bitmap is written as PNG, which matches the data URI prefix returned
                    // below.
                    bmp.Save(ms, ImageFormat.Png);
                    byte[] arr = new byte[ms.Length];
                    // Save leaves the stream at its end, so it is rewound before the bytes are
                    // copied out.
                    ms.Position = 0;
                    ms.Read(arr, 0, (int)ms.Length);
                    base64 = Convert.ToBase64String(arr);
                }
            }
            catch
            {
                // Any failure gives an empty string instead of an exception.
                return "";
            }
            return $"data:image/png;base64,{base64}";
        }
        /// <summary>
        /// 64位字符转图片
        /// </summary>
        /// <param name="base64"></param>
        /// <returns></returns>
        public static Image Base64ToBmp(string base64)
        {
            try
            {
                // Strips a data URI prefix, keeping the text after the last comma:
                // "data:image/png;base64,AAAA" becomes "AAAA". Plain base64 passes through
                // unchanged.
                if (base64.Contains("base64,"))
                    base64 = base64.Split(',').Last();
                byte[] bytes = Convert.FromBase64String(base64);
                MemoryStream ms = new MemoryStream(bytes);
                // The stream is left open because Image.FromStream needs it for as long as the
                // image is used.
                return Image.FromStream(ms);
            }
            catch
            {
                // A null input, bad base64 or bytes that are not an image all give null.
                return null;
            }
        }

        /// <summary>
        /// 特殊字符转化
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string SpecialCharacter(string value)
        {
            //1 英文：\和/       中文：＼和╱（半角全角）
            //2 英文：:          中文:：（半角全角）
            //3 英文：*          中文:×（半角全角）
            //4 英文：?          中文:？（半角全角）
            //5 英文："          中文:”（半角全角）
            //6 英文：<          中文:＜
            //7 英文：>          中文:＞
            //8 英文：|          中文:丨
            value = value.Replace("\\", "＼");
            // Both the ASCII slash and the full-width slash map to the same character, so neither
            // is left, e.g. "a/b:c" becomes "a╱b：c".
            value = value.Replace("/", "╱");
            value = value.Replace("／", "╱");
            value = value.Replace(":", "：");
            value = value.Replace("*", "×");
            value = value.Replace("?", "？");
            value = value.Replace("\"", "”");
            value = value.Replace("<", "＜");
            value = value.Replace(">", "＞");
            value = value.Replace("|", "丨");
            return value;
        }


        /// <summary>
        /// 运行外部进程
        /// </summary>
        /// <param name="process_path">进程路径</param>
        /// <param name="killme">是否杀自己，强制退出</param>
        /// <param name="args">命令行参数</param>
        public static void RunProcess(string process_path, bool killme = true, string args = null, params string[] mutexs)
        {

            // Each named mutex is opened and released; a mutex that doesn't exist or that this
            // thread doesn't own throws, and it is skipped.
            if (mutexs?.Length > 0)
            {
                foreach (var m in mutexs)
                {//释放进程中的互斥变量，确保重启进程时没有 UI 界面遮挡
                    try
                    {
                        using (var swMutex = Mutex.OpenExisting(m))
                        {
                            swMutex.ReleaseMutex();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            ProcessStartInfo processStartInfo = new ProcessStartInfo(process_path)
            {
                Arguments = args,
                UseShellExecute = true//默认是false
            };
            // Exceptions from Process.Start are not caught here, so a bad path throws before this
            // process is killed.
            Process.Start(processStartInfo);
            if (killme)
            {
                // Kill ends this process at once, without normal shutdown, as soon as the other
                // one has started.
                Process.GetCurrentProcess().Kill();//结束进程   
            }

        }

        /// <summary>
        /// Collects TCP listeners, UDP listeners and the local end of every active TCP connection
        /// into one list; the same endpoint can appear more than once, e.g. a port that listens and
        /// also holds connections.
        /// </summary>
        public static IList<IPEndPoint> GetUsedIPEndPoint()
        {
            IPGlobalProperties ipGP = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] ipsTCP = ipGP.GetActiveTcpListeners();//获取所有在Listen状态的Tcp Connection
            IPEndPoint[] ipsUDP = ipGP.GetActiveUdpListeners();//获取所有在Listen状态的UDP Connection
            TcpConnectionInformation[] tcpConnInfoArray = ipGP.GetActiveTcpConnections();

            IList<IPEndPoint> allIPs = new List<IPEndPoint>();
            foreach (var ip in ipsTCP) allIPs.Add(ip);
            foreach (var ip in ipsUDP) allIPs.Add(ip);
            foreach (TcpConnectionInformation conn in tcpConnInfoArray) allIPs.Add(conn.LocalEndPoint);

            return allIPs;
        }
    }
}
