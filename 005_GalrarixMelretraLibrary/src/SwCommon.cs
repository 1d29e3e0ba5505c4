using System.Collections.Generic;

namespace Galrarix.Melretra.Library
{
    /// <summary>
    /// Plugin data as received for install; SoftID is numeric here but a string in SwConfigModel,
    /// and the JSON round trip in GetEditedTreeMenus converts it.
    /// </summary>
    public class SwToolEntity
    {
        /// <summary>
        /// Addin名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Addin路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// Addin关键词
        /// </summary>
        public string SoftKey { get; set; }
        /// <summary>
        /// Addin标识符
        /// </summary>
        public long SoftID { get; set; }
        /// <summary>
        /// LogoBmp路径
        /// </summary>
        public string LogoPath { get; set; }
    }

    /// <summary>
    /// 工具栏菜单类型枚举
    /// </summary>
    public enum MenuTypeEnum { button = 1, group = 2, speator = 3 }

    /// <summary>
    /// One toolbar menu node as stored in the config file; groups nest children in SubItems.
    /// </summary>
    public class SwConfigModel
    {
        /// <summary>
        /// Addin名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Addin路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// Addin关键词
        /// </summary>
        public string SoftKey { get; set; }
        /// <summary>
        /// Addin标识符
        /// </summary>
        public string SoftID { get; set; }
        /// <summary>
        /// LogoBmp路径
        /// </summary>
        public string LogoPath { get; set; }
        /// <summary>
        /// 菜单类型
        /// </summary>
        public MenuTypeEnum MenuType { get; set; } = MenuTypeEnum.button;
        /// <summary>
        /// 子菜单
        /// </summary>
        public List<SwConfigModel> SubItems { get; set; } = new List<SwConfigModel>();
        /// <summary>
        /// 是否固定菜单
        /// </summary>
        public bool IsFixed { get; set; } = false;
        /// <summary>
        /// 工具栏上是否显示
        /// </summary>
        public bool VisibleToolBar { get; set; } = true;
    }

    /// <summary>
    /// Flat view of an installed, non-fixed button returned by GetInstalledTools.
    /// </summary>
    public class SwInstalledToolModel
    {
        /// <summary>
        /// Addin关键词
        /// </summary>
        public string SoftKey { get; set; }
        /// <summary>
        /// Addin标识符
        /// </summary>
        public string SoftID { get; set; }
        /// <summary>
        /// Addin路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// LogoBmp路径
        /// </summary>
        public string LogoPath { get; set; }
    }

    /// <summary>
    /// Menu entry description including its menu path and callback name.
    /// </summary>
    public class SwMenuModel
    {
        /// <summary>
        /// Addin名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Addin关键词
        /// </summary>
        public string SoftKey { get; set; }
        /// <summary>
        /// Addin路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// Addin菜单路径
        /// </summary>
        public string MenuPath { get; set; }
        /// <summary>
        /// LogoBmp路径
        /// </summary>
        public string MenuLogoPath { get; set; }
        /// <summary>
        /// Json中的回调方法
        /// </summary>
        public string CallBackFunc { get; set; }
    }
}
