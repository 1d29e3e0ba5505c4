namespace Galrarix.Plugin.SwPropWrite.Model
{
    /// <summary>
    /// 节点类型
    /// </summary>
    public enum NodeType
    {
        /// <summary>
        /// 文件夹
        /// </summary>
        Folder,
        /// <summary>
        /// 材料分类
        /// </summary>
        Class,
        /// <summary>
        /// 具体材质
        /// </summary>
        Material
    }
}
