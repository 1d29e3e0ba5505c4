using System.Collections.Generic;

namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// 插件配置项
    /// </summary>
    public class SwConfigModel
    {
        #region 插件配置基础信息
        /// <summary>
        /// Display name; SubItems nests further SwConfigModel entries under this one, and SubItems
        /// starts as an empty list rather than null.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 插件KEY值
        /// </summary>
        public string SoftKey { get; set; }
        /// <summary>
        /// 插件ID
        /// </summary>
        public string SoftID { get; set; }
        /// <summary>
        /// 菜单类型
        /// </summary>
        public MenuTypeEnum MenuType { get; set; } = MenuTypeEnum.button;
        /// <summary>
        /// LOGO地址
        /// </summary>
        public string LogoPath { get; set; }
        /// <summary>
        /// 子项
        /// </summary>
        public List<SwConfigModel> SubItems { get; set; } = new List<SwConfigModel>();

        #endregion
        /// <summary>
        /// 固定项：置顶在最前
        /// </summary>
        public bool IsFixed { get; set; } = false;

        /// <summary>
        /// 显示在Sw工具条
        /// </summary>
        public bool VisibleToolBar { get; set; } = true;
    }
}
