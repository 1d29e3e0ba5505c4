/*
 * Supplies fixed names for the add-in and the directory its assembly was loaded from, which other
 * code joins with folder or file names.
 */
using System.IO;
using System.Reflection;

namespace Galrarix.Melretra.SW
{
    internal class SwAddinConst
    {
        /// <summary>
        /// 今日制造名称
        /// </summary>
        internal const string SysName = "今日制造";

        /// <summary>
        /// F5模块ID
        /// </summary>
        internal const string MDYunModuleID = "OpenModule";

        private static string _StartupPath;

        internal static string StartupPath
        {
            get
            {
                if (string.IsNullOrEmpty(_StartupPath))
                {
                    // Computed on first access and then cached: for an assembly at C:\App\x.dll
                    // this returns "C:\App\" with a trailing backslash, so callers can append a
                    // folder name directly.
                    _StartupPath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(SwAddinConst)).Location) + "\\";
                }
                return _StartupPath;
            }
        }

        internal static string ProcessName = "sytabex";

        /// <summary>
        /// Set once when the type is initialised, so assigning ProcessName later does not change
        /// ExeName.
        /// </summary>
        internal static string ExeName = ProcessName + ".exe";
    }
}
