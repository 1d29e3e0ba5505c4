namespace AsmNameChanged.Public
{
    /// <summary>
    /// 栈（存放装箱的 int / char），供属性模板的大括号解析使用
    /// </summary>
    public class Stack : System.Collections.Stack
    {
        public Stack(int initialCapacity) : base(initialCapacity)
        {
        }

        public bool IsEmpty()
        {
            return Count == 0;
        }
    }
}
