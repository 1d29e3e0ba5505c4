namespace Galrarix.Plugin.SwPropWrite.Core
{
    /// <summary>
    /// Picks which property file is used. Universal is the shared list that other types fall back
    /// to or are copied from.
    /// </summary>
    public enum PropType
    {
        /// <summary>
        /// 通用类型
        /// </summary>
        Universal,
        /// <summary>
        /// 零件/装配体
        /// </summary>
        Sldasm,
        /// <summary>
        /// 工程图
        /// </summary>
        Dwg
    }
}
