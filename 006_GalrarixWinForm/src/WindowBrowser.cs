/*
 * A standalone browser window that registers a win JS object, so its page can close it with a
 * result. Closing stores the result and, when there is both a callback name and a BaseBrowser
 * owner, calls the opener's JS callback with it before closing the form. A background window only
 * hides when the close reason is UserClosing.
 */
using System.Windows.Forms;
using NetDimension.NanUI;

namespace Galrarix.WinForm
{
    /// <summary>
    /// 独立窗口
    /// </summary>
    public class WindowBrowser : BaseBrowser
    {
        /// <summary>
        /// 后台窗口: 关闭时只隐藏
        /// </summary>
        public bool IsBackground { get; set; }

        /// <summary>
        /// 关闭时回调打开者页面的JS函数
        /// </summary>
        public string JsCallback { get; set; }

        /// <summary>
        /// 页面关闭窗口时给出的结果
        /// </summary>
        internal string Result { get; set; }

        public WindowBrowser(BaseBrowser owner = null, string url = null, string title = null, string jsCallback = null) : base(url)
        {
            this.Owner = owner;
            this.JsCallback = jsCallback;
            if (title != null) this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            // Each window gets its own WindowObject bound to it, so win.close acts on this window.
            this.GlobalObject.RegisterJSObject(new WindowObject(this));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancelling keeps the form and its page alive and hidden; other close reasons, such
            // as application shutdown, still close it.
            if (IsBackground && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// 窗口页面的JS对象
    /// </summary>
    [JSObject(JSName = "win")]
    public class WindowObject
    {
        readonly WindowBrowser window;

        public WindowObject(WindowBrowser window)
        {
            this.window = window;
        }

        /// <summary>
        /// 关闭窗口并给出结果(模态窗口的返回值, 或打开者的回调参数)
        /// </summary>
        [JSFunction(JSName = "close")]
        public void Close(string result = null)
        {
            window.RequireUIThread(() =>
            {
                // Result is set before Close, so a modal OpenWindow caller can read it after
                // ShowDialog returns.
                window.Result = result;
                if (!string.IsNullOrEmpty(window.JsCallback) && window.Owner is BaseBrowser owner)
                    owner.ExecuteCallback(window.JsCallback, result);
                window.Close();
            });
        }
    }
}
