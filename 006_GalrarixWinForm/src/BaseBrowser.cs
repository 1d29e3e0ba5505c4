/*
 * Hosts one Chromium page in a window and ties the page's script objects and browser events to the
 * desktop side. The url constructor registers the script objects in a fixed order: BaseObject, the
 * shared StorgeObject, the addins in BrowserSetting, then this window's own addins. It then
 * attaches the handlers. A load start applies any proxy. Popups become a window or a tab.
 * Downloads are cancelled, and drags record their file names. Finally it finds the
 * WebBrowserControl that the base Formium added. ExecuteCallback and ShowActive are used by other
 * code to answer page calls and to bring the window forward.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Chromium.Event;
using NetDimension.NanUI;
using NetDimension.Windows.Imports;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Galrarix.WinForm
{
    [JSObject(JSName = "md")]
    public class BaseBrowser : Formium
    {
        
        /// <summary>
        /// Set only by the url constructor; it stays null after the parameterless one, and the
        /// popup handler relies on it to open tabs.
        /// </summary>
        internal BaseObject MyBaseObject { get; }
        public WebBrowserControl WebBrowser { get; }
        /// <summary>
        /// Replaced by a new list on every drag enter, so it only ever holds the names from the
        /// latest drag.
        /// </summary>
        public List<string> ListDragFiles { get; set; } = new List<string>();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only sets up the window layout: no script objects, no handlers and no WebBrowser lookup
        /// happen here.
        /// </summary>
        public BaseBrowser()
        {
            InitializeComponent();
        }

        /// <param name="url">打开页面地址</param>
        /// <param name="addins">额外浏览器插件</param>
        public BaseBrowser(string url,bool drawShadow=false, params IAddin[] addins) : base(url)
        {
            InitializeComponent();
            this.GlobalObject.RegisterJSObject(MyBaseObject = new BaseObject(this));
            this.GlobalObject.RegisterJSObject(StorgeObject.Instance);
            // Addins from BrowserSetting are registered before the ones passed in, and each addin
            // gives a fresh instance bound to this window through GetInstance.
            if (BrowserSetting.Addins?.Count > 0)
                foreach (var item in BrowserSetting.Addins)
                    this.GlobalObject.RegisterJSObject(item.GetInstance(this));
            if (addins != null && addins.Length > 0)
            {
                foreach (var item in addins)
                    this.GlobalObject.RegisterJSObject(item.GetInstance(this));
            }
            this.LoadHandler.OnLoadStart+= LoadHandler_OnLoadStart;
            this.LifeSpanHandler.OnBeforePopup+= LifeSpanHandler_OnBeforePopup;
            this.DownloadHandler.OnDownloadUpdated+= DownloadHandler_OnDownloadUpdated;
            this.DragHandler.OnDragEnter+= DragHandler_OnDragEnter;
            // IsDebug is read only here, so changing it later affects only windows built
            // afterwards.
            if(BrowserSetting.IsDebug)
                this.KeyboardHandler.OnKeyEvent += KeyboardHandler_OnKeyEvent;
            
            // Runs after base(url) has built the browser control; the first WebBrowserControl
            // among the direct children is kept, and WebBrowser stays null if there is none.
            foreach (var item in this.Controls)
            {
                if (item is WebBrowserControl control)
                {
                    this.WebBrowser = control;
                    break;
                }
            }
        }

        private void KeyboardHandler_OnKeyEvent(object sender, CfxOnKeyEventEventArgs e)
        {
            // Only key-up events act, so one press triggers the action once.
            if (e.Event.Type == global::Chromium.CfxKeyEventType.KeyUp)
            {
                switch (e.Event.WindowsKeyCode)
                {
                    case (int)Keys.F12:
                        this.Chromium.ShowDevTools();
                        break;
                    case (int)Keys.F5:
                        this.Chromium.Browser.Reload();
                        break;
                }
            }
        }
        /// <summary>
        /// For callback "done" and result 5 the script run is done('5'); the result goes in as its
        /// ToString text in single quotes.
        /// </summary>
        internal void ExecuteCallback(string callback, object result)
        {
            var js = $"{callback}('{result}')";
            GlobalObject.Browser.ExecuteJavascript(js);
        }
        public void ShowActive()
        {
            Show();
            // Pending messages are pumped after Show so the window exists before it is restored
            // from minimized and activated.
            Application.DoEvents();
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            Activate();
        }
        private void LifeSpanHandler_OnBeforePopup(object sender, CfxOnBeforePopupEventArgs e)
        {
            int width = e.WindowInfo.Width;
            int height = e.WindowInfo.Height;
            // A popup with a positive width and height opens a sized window on the UI thread. Any
            // other popup with a URL opens as a tab. Either way SetReturnValue(true) stops
            // Chromium from creating its own popup.
            if (width > 0 && height > 0)
            {
                var url = e.TargetUrl;
                var title = e.TargetFrameName;
                RequireUIThread(() => {
                    WebForm.OpenWindow(url, title, width, height, true);
                });
            }
            else if (!string.IsNullOrEmpty(e.TargetUrl))
            {
                MyBaseObject.OpenTab(e.TargetUrl, null, null, null, false, 0, false, 0);
            }
            e.SetReturnValue(true);
        }

        /// <summary>
        /// Every download update is cancelled, so no download runs to completion.
        /// </summary>
        private void DownloadHandler_OnDownloadUpdated(object sender, CfxOnDownloadUpdatedEventArgs e)
        {
            e.Callback.Cancel();
        }
        private void DragHandler_OnDragEnter(object sender, CfxOnDragEnterEventArgs e)
        {
            this.ListDragFiles = new List<string>();
            if (e.DragData.IsFile)
                e.DragData.GetFileNames(this.ListDragFiles);
        }
        private void LoadHandler_OnLoadStart(object sender, CfxOnLoadStartEventArgs e)
        {
            //设置代理
            if (Utility.Proxy != null)
            {
                var p = global::Chromium.CfxDictionaryValue.Create();
                p.SetString("mode", "fixed_servers");
                p.SetString("server", $"http://{Utility.Proxy.host}:{Utility.Proxy.port}");
                var proxy = global::Chromium.CfxValue.Create();
                proxy.SetDictionary(p);
                var s = string.Empty;
                global::Chromium.CfxRequestContext.GetGlobalContext().SetPreference("proxy", proxy, ref s);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BaseBrowser";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "BaseBrowser";
            this.ResumeLayout(false);
        }
    }
}
