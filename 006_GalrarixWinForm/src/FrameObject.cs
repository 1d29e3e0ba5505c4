/*
 * Exposes a JS object named frame that shows or closes the frame's tab pages by key. Pages are
 * held as Lazy values in BrowserContents, so a tab's browser form is created only the first time
 * it is shown. Both calls run on the frame's UI thread, and an unknown key does nothing.
 */
using System;
using System.Collections.Generic;
using NetDimension.NanUI;

namespace Galrarix.WinForm
{
    /// <summary>
    /// 框架头部页面的JS对象: 显示与关闭Tab
    /// </summary>
    [JSObject(JSName = "frame")]
    public class FrameObject
    {
        readonly FrameBrowser frame;

        /// <summary>
        /// Keyed by tab key; this class only reads and removes entries.
        /// </summary>
        public Dictionary<string, Lazy<FrameContentBrowser>> BrowserContents { get; } = new Dictionary<string, Lazy<FrameContentBrowser>>();

        public FrameObject(FrameBrowser frame)
        {
            this.frame = frame;
        }

        /// <summary>
        /// 显示Tab页面(延迟加载的页面此时创建), 隐藏其他页面
        /// </summary>
        [JSFunction(JSName = "show")]
        public void Show(string key)
        {
            frame.RequireUIThread(() =>
            {
                Lazy<FrameContentBrowser> content;
                if (!BrowserContents.TryGetValue(key, out content)) return;
                // Only pages already created are hidden, so showing one tab never forces the
                // others to be built.
                foreach (var item in BrowserContents.Values)
                    if (item != content && item.IsValueCreated) item.Value.Hide();
                content.Value.Show();
                content.Value.BringToFront();
            });
        }

        /// <summary>
        /// 关闭Tab页面
        /// </summary>
        [JSFunction(JSName = "close")]
        public void Close(string key)
        {
            frame.RequireUIThread(() =>
            {
                Lazy<FrameContentBrowser> content;
                if (!BrowserContents.TryGetValue(key, out content)) return;
                // The entry is removed before disposing, so a later show with the same key finds
                // nothing; a page never created is dropped without being built.
                BrowserContents.Remove(key);
                if (content.IsValueCreated) content.Value.Dispose();
            });
        }
    }
}
