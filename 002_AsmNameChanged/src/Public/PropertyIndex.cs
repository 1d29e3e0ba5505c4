namespace AsmNameChanged.Public
{
    /// <summary>
    /// 属性模板中 {n} 的位置
    /// </summary>
    public class PropertyIndex
    {
        /// <summary>
        /// 勾选属性列表中的序号 n
        /// </summary>
        public int Number { get; set; }
        /// <summary>
        /// 插入位置（去掉大括号后的字符串中）
        /// </summary>
        public int Pos { get; set; }
    }
}
