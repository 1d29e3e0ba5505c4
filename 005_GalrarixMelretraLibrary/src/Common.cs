/*
 * Shared locations and names: the folder of the assembly that defines Utility, worked out once on
 * first read and cached, plus the client process name and the executable file name built from it.
 */
using System.IO;
using System.Reflection;

namespace Galrarix.Melretra.Library
{
    public static class Common
    {
        private static string _StartupPath;

        /// <summary>
        /// 程序集所在目录（以\结尾）
        /// </summary>
        public static string StartupPath
        {
            get
            {
                if (string.IsNullOrEmpty(_StartupPath))
                {
                    // The trailing backslash lets callers append file names directly, e.g.
                    // StartupPath + "Plugin\\".
                    _StartupPath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(Utility)).Location) + "\\";
                }
                return _StartupPath;
            }
        }

        /// <summary>
        /// 客户端进程名
        /// </summary>
        public static string ProcessName = "sytabex";

        /// <summary>
        /// 客户端程序文件名
        /// </summary>
        public static string ExeName = ProcessName + ".exe";
    }
}
