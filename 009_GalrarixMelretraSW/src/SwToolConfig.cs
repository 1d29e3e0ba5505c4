namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// 行为
    /// </summary>
    public class SwToolConfig
    {
        /// <summary>
        /// 文件根目录
        /// </summary>
        public static string PluginMainDirectory => SwAddinConst.StartupPath + "Plugin\\";
        /// <summary>
        /// 配置文件路径
        /// </summary>
        public static string ConfigPath => System.IO.Path.Combine(PluginMainDirectory, "Addin_Config.json");

        /// <summary>
        /// 目录
        /// </summary>
        public static string PluginDirectory(string softKey) => PluginMainDirectory + softKey + "\\";
        /// <summary>
        /// 目录
        /// </summary>
        public static string PluginVerDirectory(string softKey, string softId) => PluginMainDirectory + softKey + "\\" + softId + "\\";
        // The logo paths are read and written by System.Drawing, which on Mono does not take '\' as
        // a separator, so they use the system's one.
        /// <summary>
        /// Logo原始路径
        /// </summary>
        public static string LogoOriPath(string softKey) => System.IO.Path.Combine(PluginMainDirectory + "Logo\\", softKey + ".jpg").Replace('\\', System.IO.Path.DirectorySeparatorChar);
        /// <summary>
        /// Logo转换图路径
        /// </summary>
        public static string LogoPath(string softKey) => System.IO.Path.Combine(PluginMainDirectory + "Logo\\", softKey + ".bmp").Replace('\\', System.IO.Path.DirectorySeparatorChar);
        /// <summary>
        /// Logo转换图路径
        /// </summary>
        public static string LogoPath_Big(string softKey) => System.IO.Path.Combine(PluginMainDirectory + "Logo\\", softKey + "_24.bmp").Replace('\\', System.IO.Path.DirectorySeparatorChar);
        /// <summary>
        /// ToolbarLOGO转换图路径
        /// </summary>
        public static string ToolBarBmp(int imgSize) => System.IO.Path.Combine(PluginMainDirectory + "Logo\\", string.Format("zToolbar{0}.bmp", imgSize)).Replace('\\', System.IO.Path.DirectorySeparatorChar);

    }
}
