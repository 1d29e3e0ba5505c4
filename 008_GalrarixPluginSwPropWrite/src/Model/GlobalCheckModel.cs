namespace Galrarix.Plugin.SwPropWrite.Model
{
    /// <summary>
    /// 选项设置 (checkconfig.json)
    /// </summary>
    public class GlobalCheckModel
    {
        /// <summary>
        /// 写入后关闭
        /// </summary>
        public bool IsWritePropClose { get; set; }
        /// <summary>
        /// 默认读取模型已有属性; false = 读取属性卡设置的属性列表
        /// </summary>
        public bool IsDefaultReadExistingProp { get; set; }
        /// <summary>
        /// 读取装配体中选中项的属性
        /// </summary>
        public bool IsReadSldasmSelectedProp { get; set; }
        /// <summary>
        /// 选择材料
        /// </summary>
        public bool IsSetMaterial { get; set; }
        /// <summary>
        /// 模型中不存在的属性加载推荐值
        /// </summary>
        public bool IsLoadRecommandNoExistProp { get; set; }
        /// <summary>
        /// 空值视为不存在
        /// </summary>
        public bool IsSetNoExistNullVal { get; set; }
        /// <summary>
        /// 按命名规则另存
        /// </summary>
        public bool IsUseNameRuleSave { get; set; }
        /// <summary>
        /// 已导入材质库
        /// </summary>
        public bool IsAddedMdbMaterial { get; set; }
    }
}
