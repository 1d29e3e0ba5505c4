using System.IO;

namespace Uninstaller
{
    public static class InstallerLog
    {
        /// <summary>
        /// The installer's log in the install folder: one entry per line, '1' + file or '0' +
        /// folder, relative to the install folder.
        /// </summary>
        public static string InstallerLogPath
        {
            get { return Path.Combine(Utility.StartupPath, "install.log"); }
        }
    }
}
