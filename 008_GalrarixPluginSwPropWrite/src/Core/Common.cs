using Galrarix.Plugin.SwPropWrite.Model;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Galrarix.Plugin.SwPropWrite.Core
{
    /// <summary>
    /// 全局数据和公共方法
    /// </summary>
    public class Common
    {
        /// <summary>
        /// 当前模型信息
        /// </summary>
        public static ModelInfo GlobalModelInfo { get; set; } = new ModelInfo();

        /// <summary>
        /// 主窗口, 作为提示框的所有者
        /// </summary>
        public static Form MainForm { get; set; }

        /// <summary>
        /// 配置文件目录 (用户的应用数据目录下), 不存在时创建
        /// </summary>
        public static string ConfigFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Galrarix", "SwPropWrite");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// 当前模型文件类型对应的属性列表类型
        /// </summary>
        public static PropType GetPropType()
        {
            switch (GlobalModelInfo.FileType)
            {
                case FileType.Prt:
                case FileType.Asm:
                    return PropType.Sldasm;
                case FileType.Dwg:
                    return PropType.Dwg;
                default:
                    return PropType.Universal;
            }
        }

        /// <summary>
        /// 在控件的线程上执行
        /// </summary>
        public static void RequiredInvoke(Control c, Action a)
        {
            if (c.InvokeRequired) c.Invoke(a);
            else a();
        }

        /// <summary>
        /// 材质库(*.sldmat)目录: the plugin runs from Plugin\&lt;key&gt;\&lt;version&gt;\ under the add-in's
        /// folder, where the add-in mounts its material folder; the first folder directly under the
        /// add-in's folder that holds *.sldmat files. "" when there is none.
        /// </summary>
        public static string GetMaterialPath()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "Plugin")))
                dir = dir.Parent;
            if (dir == null)
                return "";
            DirectoryInfo found = dir.GetDirectories().FirstOrDefault(d => d.GetFiles("*.sldmat").Length > 0);
            return found == null ? "" : found.FullName;
        }
    }
}
