namespace Galrarix.WinForm
{
    /// <summary>
    /// 浏览器插件(JS对象)
    /// </summary>
    public interface IAddin
    {
        /// <summary>
        /// 插件所属浏览器窗体
        /// </summary>
        BaseBrowser Owner { get; set; }

        /// <summary>
        /// 获取插件在指定窗体中使用的实例
        /// </summary>
        IAddin GetInstance(BaseBrowser owner);
    }
}
