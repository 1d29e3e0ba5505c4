namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// 图纸只读字段
    /// </summary>
    public class DrawingReadOnlyEntity
    {
        /// <summary>
        /// 图纸路径
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 是否为只读
        /// </summary>
        public bool ReadOnly { get; set; }
    }
}
