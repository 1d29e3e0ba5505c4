namespace Uninstaller
{
    public static class Config
    {
        /// <summary>
        /// 客户端程序文件名 (the client, 007 sytabex)
        /// </summary>
        public const string MainExeName = "sytabex.exe";

        public const string ProductName = "今日制造";

        /// <summary>
        /// Name of the desktop shortcut
        /// </summary>
        public const string ShortName = "今日制造";

        /// <summary>
        /// Undoes the add-in setup that Install.bat of the install folder does
        /// </summary>
        public const string SwUninstallName = "Uninstall.bat";
    }
}
