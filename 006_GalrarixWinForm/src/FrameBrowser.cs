/*
 * Builds a tabbed window. The inherited browser shows a header page in a top panel, and each tab's
 * content is a FrameContentBrowser form docked in a lower panel. Tabs live in
 * MyFrameObject.BrowserContents under their tab id as Lazy values, so a content form is created
 * only when Value is first read. The header page is driven through its script functions tab_create
 * and tab_active. Open requests made before the header's first load end are queued in defaultUrls
 * and replayed there; a header reload only redraws their buttons. Windows hotkey and browser
 * messages are passed on as events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NetDimension.Windows.Imports;
using Chromium.Event;
using Newtonsoft.Json;

namespace Galrarix.WinForm
{
    public class FrameBrowser : BaseBrowser
    {
        private Panel pnlHeader;
        /// <summary>
        /// Parent of every tab content form; it fills the space under the header.
        /// </summary>
        internal Panel pnlContainer;
        /// <summary>
        /// Never emptied; it is replayed on every header load end. Requests made before the first
        /// load are inserted at the front, ahead of the constructor's entries.
        /// </summary>
        readonly List<InitUrl> defaultUrls = new List<InitUrl>();
        internal FrameObject MyFrameObject { get; }
        private System.ComponentModel.IContainer components = null;

        public FrameBrowser()
        {
            InitializeComponent();
        }
        /// <param name="headerUrl">头部地址</param>
        /// <param name="headerHeight">头部高度</param>
        /// <param name="defaultUrls">初始化页面</param>
        public FrameBrowser(string headerUrl, int headerHeight, params InitUrl[] defaultUrls) : base(headerUrl, true)
        {
            InitializeComponent();
            this.pnlHeader.Height = headerHeight;
            this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            this.GlobalObject.RegisterJSObject( MyFrameObject=new FrameObject(this));
            // Moving the header browser into pnlHeader makes headerHeight set its height.
            this.WebBrowser.Parent = this.pnlHeader;
            if (defaultUrls != null && defaultUrls.Length > 0)
                this.defaultUrls.AddRange(defaultUrls);
            this.LoadHandler.OnLoadEnd += LoadHandler_OnLoadEnd;
            this.BrowserMessageEvent+=new BrowserMessageEventHandler(BaseBrowser_BrowserMessageEvent);
        }

        /// <summary>
        /// Set on the first load end and never reset, so after that TriggerOpenUrl creates tabs at
        /// once instead of queueing.
        /// </summary>
        bool isLoaded = false;

        private void LoadHandler_OnLoadEnd(object sender, CfxOnLoadEndEventArgs e)
        {
            isLoaded = true;
            RequireUIThread(()=> {
                foreach (var item in defaultUrls)
                {
                    // The generated id is stored back on the entry so that a later reload finds
                    // the same BrowserContents key.
                    if(string.IsNullOrEmpty(item.TabID)) item.TabID = Guid.NewGuid().ToString("N");
                    // On the first load each entry goes through TriggerOpenUrl with lazyLoad true
                    // and active false. That only draws its tab, builds no form and doesn't show
                    // the window.
                    if (MyFrameObject.BrowserContents.ContainsKey(item.TabID))//页面重新加载: 只重建Tab按钮
                        GlobalObject.Browser.ExecuteJavascript($"tab_create({JsString(item.Title)},{JsString(item.Icon)},{JsString(item.TabID)},{(item.AllowClose ? 1 : 0)},{item.Width})");
                    else
                        TriggerOpenUrl(item.Url, item.Title, item.Icon, item.TabID, item.AllowClose, item.Width, true, item.Addins, false);
                }
                if (defaultUrls.Count > 0)
                {
                    // Activates the last non-lazy entry, or the first entry if all are lazy. For
                    // example, with A lazy, B not lazy and C lazy, B is activated.
                    var activeUrl = defaultUrls.LastOrDefault(x => !x.LazyLoad) ?? defaultUrls[0];
                    GlobalObject.Browser.ExecuteJavascript($"tab_active({JsString(activeUrl.TabID)})");
                }
            });         
        }
        /// <summary>
        /// Returns null when the key is unknown and either url is empty or the request was queued
        /// before load. For a known key it activates that tab and reloads it only if the url
        /// differs from the current one.
        /// </summary>
        public Lazy<FrameContentBrowser> TriggerOpenUrl(string url, string title = null, string icon = null, string key = null, bool allowClose = true, int width = 0,bool lazyLoad=false, IAddin[] addins = null, bool? active = null)
        {
            if (string.IsNullOrEmpty(key)) key = Guid.NewGuid().ToString("N");
            Lazy<FrameContentBrowser> content;
            if (!MyFrameObject.BrowserContents.TryGetValue(key, out content))
            {
                if (string.IsNullOrEmpty(url))
                    return content;
                if (!isLoaded)
                {
                    this.defaultUrls.Insert(0,new InitUrl(url, title, icon, key, allowClose, width, lazyLoad, addins, active));
                    return content;
                }
                //触发浏览器显示新页面
                GlobalObject.Browser.ExecuteJavascript($"tab_create({JsString(title)},{JsString(icon)},{JsString(key)},{(allowClose ? 1 : 0)},{width})");

                //创建一个容器
                content = new Lazy<FrameContentBrowser>(() => {
                    // The form is embedded rather than top-level, and each addin gets this form as
                    // Owner before it is registered in the form's own GlobalObject.
                    var frame = new FrameContentBrowser(key, url,icon,title, lazyLoad);
                    frame.TopLevel = false;
                    frame.Parent = this.pnlContainer;
                    frame.Dock = DockStyle.Fill;
                    if (addins != null && addins.Length > 0)
                    {
                        foreach (var item in addins)
                        {
                            item.Owner = frame;
                            frame.GlobalObject.RegisterJSObject(item);
                        }
                    }
                    return frame;
                });
                //开始加载
                MyFrameObject.BrowserContents[key] = content;
                // The tab is activated when active is true, or when it is null and ActiveNewTab is
                // set, or when this is the only tab and active isn't false. For example, with
                // ActiveNewTab off and active null, the first tab is still activated.
                if (active == true || (active == null && BrowserSetting.ActiveNewTab) || (MyFrameObject.BrowserContents.Count == 1 && active != false))
                {
                    GlobalObject.Browser.ExecuteJavascript($"tab_active({JsString(key)})");
                }
                else if (!lazyLoad)
                {
                    // Reading Value builds the form now for a tab that isn't activated and isn't
                    // lazy.
                    var t = content.Value;
                }
            }
            else
            {
                GlobalObject.Browser.ExecuteJavascript($"tab_active({JsString(key)})");
                if (!string.IsNullOrEmpty(url) && content.Value.Url.ToString() != url)
                {
                    content.Value.LoadUrl(url);
                }
            }
            // Also runs on the known-key path; only an explicit false leaves the window where it
            // is.
            if (active != false)
                this.ShowActive();
            return content;
        }

        /// <summary>A single-quoted JS string literal of value (null as empty), for the header page's calls.</summary>
        static string JsString(string value) => JsonConvert.ToString(value ?? "", '\'');

        public event HotKeyCallbackHandler OnHotKeyPress;
        protected override void WndProc(ref Message m)
        {
            // 0x0312 is WM_HOTKEY, and its wParam carries the hotkey id. The message still goes on
            // to the base handler.
            if (m.Msg == 0x0312)
            {
                var key = m.WParam.ToInt32();
                OnHotKeyPress?.Invoke(key);
            }
            base.WndProc(ref m);
        }
        public event BrowserMessageHandler OnBrowserMessage;
        internal void BaseBrowser_BrowserMessageEvent(WindowsMessages browserMessage)
        {
           OnBrowserMessage?.Invoke(browserMessage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The container is added before the header so the header docks first at the top and the
        /// fill panel gets only the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHeader = new Panel();
            this.pnlContainer = new Panel();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(800, 60);
            this.pnlHeader.TabIndex = 0;
            // 
            // pnlContainer
            // 
            this.pnlContainer.Dock = DockStyle.Fill;
            this.pnlContainer.Location = new Point(0, 60);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new Size(800, 390);
            this.pnlContainer.TabIndex = 1;
            // 
            // FrameBrowser
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(this.pnlContainer);
            this.Controls.Add(this.pnlHeader);
            this.Name = "FrameBrowser";
            this.Text = "FrameBrowser";
            this.ResumeLayout(false);
        }
    }
}
