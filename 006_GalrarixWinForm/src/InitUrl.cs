/*
 * Carries one tab's settings for FrameBrowser, which queues these objects and replays them when
 * its header page finishes loading.
 */
namespace Galrarix.WinForm
{
    public class InitUrl
    {
        /// <summary>
        /// By default the tab can't be closed and loads lazily, unlike TriggerOpenUrl's defaults. A
        /// null tabId is replaced with a generated id when FrameBrowser replays the entry.
        /// </summary>
        public InitUrl(string url, string title = null, string icon = null,string tabId=null, bool allowClose = false, int width = 0, bool lazyLoad = true, IAddin[] addins = null, bool? active = null, bool show = true, int btnHeight = 0, bool isCenter = false)
        {
            TabID = tabId;
            Url = url;
            Title = title;
            Icon = icon;
            Width = width;
            AllowClose = allowClose;
            LazyLoad = lazyLoad;
            Addins = addins;
            Active = active;
            Show = show;
            BtnHeight = btnHeight;
            IsCenter = isCenter;
        }
        /// <summary>
        /// 页面key
        /// </summary>
        public string TabID { get; set; }
        /// <summary>
        /// 页面Url
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// 页面标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 页面图标
        /// </summary>
        public string Icon { get; set; }
        /// <summary>
        /// 页面宽度
        /// </summary>
        public int Width { get; set; } 
        /// <summary>
        /// 是否可以关闭页面
        /// </summary>
        public bool AllowClose { get; set; } 
        /// <summary>
        /// 是否启用延迟加载
        /// </summary>
        public bool LazyLoad { get; set; }
        /// <summary>
        /// 添加JsObject
        /// </summary>
        public IAddin[] Addins { get; set; }
        public bool? Active { get; set; }
        public bool Show { get; set; }
        public int BtnHeight { get; set; }
        public bool IsCenter { get; set; }
    }
}
