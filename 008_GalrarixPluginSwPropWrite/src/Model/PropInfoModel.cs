namespace Galrarix.Plugin.SwPropWrite.Model
{
    /// <summary>
    /// 属性信息
    /// </summary>
    public class PropInfoModel
    {
        /// <summary>
        /// 属性名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 属性值
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 解析后的值
        /// </summary>
        public string ResolveValue { get; set; }
        /// <summary>
        /// 下拉选项, 以全角逗号"，"分隔
        /// </summary>
        public string SelectVal { get; set; }
        /// <summary>
        /// 默认值: 文字, 或 $上次值, $上次值+1, $文件名中的名称, $短日期
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// true = 自定义属性, false = 当前配置属性
        /// </summary>
        public bool IsWriteCustom { get; set; }
    }
}
