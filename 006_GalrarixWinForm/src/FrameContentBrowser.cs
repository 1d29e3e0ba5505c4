/*
 * A borderless browser form that loads the given url through the base browser and takes the tab
 * title as its text.
 */
using System.Windows.Forms;

namespace Galrarix.WinForm
{
    /// <summary>
    /// 框架窗口中一个Tab的页面
    /// </summary>
    public class FrameContentBrowser : BaseBrowser
    {
        public FrameContentBrowser(string key, string url, string icon, string title, bool lazyLoad) : base(url)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.None;
        }
    }
}
