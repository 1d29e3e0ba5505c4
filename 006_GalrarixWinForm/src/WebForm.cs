/*
 * Static helpers that open browser windows and frame tabs. OpenWindow shows either a non-blocking
 * popup or a modal dialog; for the dialog it returns the Result set by the page's win.close,
 * reading it before the form is disposed. SetPosition places a window in a corner or the centre of
 * the primary screen's working area, and OpenTab asks the frame on its UI thread to open a tab.
 */
using System.Windows.Forms;

namespace Galrarix.WinForm
{
    /// <summary>
    /// 窗口与Tab的打开方式
    /// </summary>
    public static class WebForm
    {
        /// <summary>
        /// 打开窗口
        /// </summary>
        /// <param name="isPopup">false: 模态窗口, 返回页面关闭时给出的结果; true: 弹出窗口, 直接返回</param>
        public static string OpenWindow(string url, string title, int width, int height, bool isPopup)
        {
            var bw = new WindowBrowser(url: url, title: title)
            {
                Width = width,
                Height = height,
            };
            // A popup cannot be waited on, so null is returned at once and the shown form is not
            // disposed here.
            if (isPopup)
            {
                bw.Show();
                return null;
            }
            bw.ShowDialog();
            // ShowDialog returns once the page closes the window, and Result is read before
            // Dispose.
            var result = bw.Result;
            bw.Dispose();
            return result;
        }

        /// <summary>
        /// 设置窗口位置: 1 右下, 2 左下, 3 右上, 4 左上, 其他 居中
        /// </summary>
        public static void SetPosition(WindowBrowser bw, int position)
        {
            var area = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            // These are the top-left coordinates that put the window flush with the right or
            // bottom edge; for example, a 1920×1040 area at 0,0 with a 400×300 window gives right
            // 1520 and bottom 740.
            int right = area.Right - bw.Width, bottom = area.Bottom - bw.Height;
            // Manual is needed, or the Location set below would give way to the form's start
            // position.
            bw.StartPosition = FormStartPosition.Manual;
            switch (position)
            {
                case 1: bw.Location = new System.Drawing.Point(right, bottom); break;
                case 2: bw.Location = new System.Drawing.Point(area.Left, bottom); break;
                case 3: bw.Location = new System.Drawing.Point(right, area.Top); break;
                case 4: bw.Location = new System.Drawing.Point(area.Left, area.Top); break;
                default: bw.Location = new System.Drawing.Point(area.Left + (area.Width - bw.Width) / 2, area.Top + (area.Height - bw.Height) / 2); break;
            }
        }

        /// <summary>
        /// 在框架窗口中打开Tab
        /// </summary>
        /// <param name="iconclass">Tab图标</param>
        /// <param name="reload">已打开的Tab重新加载页面</param>
        public static void OpenTab(FrameBrowser frame, string url, string title = null, string iconclass = null, string tabId = null, bool allowClose = true, int width = 0, bool lazyLoad = false, IAddin[] addins = null, bool? active = null, bool reload = false)
        {
            if (string.IsNullOrEmpty(tabId))
            {
                // A missing tab id gets a new Guid in 32 hex digits, so two such calls never share
                // an id.
                tabId = System.Guid.NewGuid().ToString("N");
            }
            frame.RequireUIThread(() =>
            {
                var content = frame.TriggerOpenUrl(url, title, iconclass, tabId, allowClose, width, lazyLoad, addins, active);
                // Reload only touches a page whose browser already exists; null or uncreated
                // content is left alone.
                if (reload && content != null && content.IsValueCreated)
                    content.Value.LoadUrl(url);
            });
        }
    }
}
