// Stand-in for the ChromiumFX (CEF) types the browser windows use: settings, command line,
// values, request context and the event arguments raised by the NanUI stand-in (Formium.cs).
// There is no renderer; the values are kept so that the callers can run.
using System;
using System.Collections.Generic;

namespace Chromium
{
    public enum CfxLogSeverity { Default = 0, Verbose = 1, Info = 2, Warning = 3, Error = 4, Disable = 99 }

    public enum CfxKeyEventType { RawKeyDown = 0, KeyDown = 1, KeyUp = 2, Char = 3 }

    public class CfxSettings
    {
        public string AcceptLanguageList { get; set; }
        public CfxLogSeverity LogSeverity { get; set; }
        public string UserAgent { get; set; }
    }

    public class CfxCommandLine
    {
        internal readonly Dictionary<string, string> Switches = new Dictionary<string, string>();

        /// <summary>
        /// Switches are only recorded here and no browser process reads them, whereas in CEF
        /// appended switches change how Chromium starts.
        /// </summary>
        public void AppendSwitch(string name) { Switches[name] = null; }

        public void AppendSwitchWithValue(string name, string value) { Switches[name] = value; }
    }

    public class CfxValue
    {
        public CfxDictionaryValue Dictionary { get; private set; }

        public static CfxValue Create() { return new CfxValue(); }

        public bool SetDictionary(CfxDictionaryValue value) { Dictionary = value; return true; }
    }

    public class CfxDictionaryValue
    {
        internal readonly Dictionary<string, string> Strings = new Dictionary<string, string>();

        public static CfxDictionaryValue Create() { return new CfxDictionaryValue(); }

        public bool SetString(string key, string value) { Strings[key] = value; return true; }
    }

    public class CfxRequestContext
    {
        static readonly CfxRequestContext global = new CfxRequestContext();
        internal readonly Dictionary<string, CfxValue> Preferences = new Dictionary<string, CfxValue>();

        public static CfxRequestContext GetGlobalContext() { return global; }

        /// <summary>
        /// This always stores the value and returns true without touching error, whereas CEF
        /// returns false and fills error when a preference cannot be set.
        /// </summary>
        public bool SetPreference(string name, CfxValue value, ref string error)
        {
            lock (Preferences) Preferences[name] = value;
            return true;
        }
    }

    public class CfxBrowser
    {
        readonly NetDimension.NanUI.Formium owner;

        internal CfxBrowser(NetDimension.NanUI.Formium owner) { this.owner = owner; }

        /// <summary>
        /// Reload runs the load handlers at once on the window's thread, whereas CEF reloads the
        /// page asynchronously and reports the load later.
        /// </summary>
        public void Reload() { owner.RequireUIThread(owner.RaiseLoad); }
    }

    public class CfxKeyEvent
    {
        public CfxKeyEventType Type { get; internal set; }
        public int WindowsKeyCode { get; internal set; }
    }

    public class CfxWindowInfo
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
    }

    public class CfxDownloadItemCallback
    {
        /// <summary>
        /// Cancel does nothing in this stub, unlike CEF, where it stops the download in progress.
        /// </summary>
        public void Cancel() { }
    }

    public class CfxDragData
    {
        readonly string[] files;

        internal CfxDragData(string[] files) { this.files = files; }

        public bool IsFile => files != null && files.Length > 0;

        public bool GetFileNames(List<string> names)
        {
            if (!IsFile) return false;
            names.AddRange(files);
            return true;
        }
    }

    public class CfxLoadHandler
    {
        public event EventHandler<Event.CfxOnLoadStartEventArgs> OnLoadStart;
        public event EventHandler<Event.CfxOnLoadEndEventArgs> OnLoadEnd;

        /// <summary>
        /// Start and end fire back to back with empty arguments, whereas ChromiumFX passes the
        /// browser and frame with each event.
        /// </summary>
        internal void Raise(object sender)
        {
            OnLoadStart?.Invoke(sender, new Event.CfxOnLoadStartEventArgs());
            OnLoadEnd?.Invoke(sender, new Event.CfxOnLoadEndEventArgs());
        }
    }

    public class CfxLifeSpanHandler
    {
        public event EventHandler<Event.CfxOnBeforePopupEventArgs> OnBeforePopup;

        internal void Raise(object sender, Event.CfxOnBeforePopupEventArgs e) { OnBeforePopup?.Invoke(sender, e); }
    }

    public class CfxDownloadHandler
    {
        /// <summary>
        /// Nothing in this stub raises this event, so download handlers never run, whereas CEF
        /// reports each change to a download.
        /// </summary>
        public event EventHandler<Event.CfxOnDownloadUpdatedEventArgs> OnDownloadUpdated;
    }

    public class CfxDragHandler
    {
        public event EventHandler<Event.CfxOnDragEnterEventArgs> OnDragEnter;

        internal void Raise(object sender, Event.CfxOnDragEnterEventArgs e) { OnDragEnter?.Invoke(sender, e); }
    }

    public class CfxKeyboardHandler
    {
        public event EventHandler<Event.CfxOnKeyEventEventArgs> OnKeyEvent;

        internal void Raise(object sender, Event.CfxOnKeyEventEventArgs e) { OnKeyEvent?.Invoke(sender, e); }
    }
}

namespace Chromium.Event
{
    public class CfxOnLoadStartEventArgs : EventArgs { }

    public class CfxOnLoadEndEventArgs : EventArgs { }

    public class CfxOnKeyEventEventArgs : EventArgs
    {
        public CfxKeyEvent Event { get; internal set; }
    }

    public class CfxOnBeforePopupEventArgs : EventArgs
    {
        public CfxWindowInfo WindowInfo { get; internal set; }
        public string TargetUrl { get; internal set; }
        public string TargetFrameName { get; internal set; }
        internal bool ReturnValue;

        public void SetReturnValue(bool value) { ReturnValue = value; }
    }

    public class CfxOnDownloadUpdatedEventArgs : EventArgs
    {
        public CfxDownloadItemCallback Callback { get; internal set; }
    }

    public class CfxOnDragEnterEventArgs : EventArgs
    {
        public CfxDragData DragData { get; internal set; }
    }
}

namespace NetDimension.Windows.Imports
{
    public enum WindowsMessages
    {
        WM_MOVE = 0x3,
        WM_SIZE = 0x5,
        WM_ERASEBKGND = 0x14,
        WM_MOUSEACTIVATE = 0x21,
        WM_LBUTTONDOWN = 0x201,
        WM_RBUTTONDOWN = 0x204,
    }

    public delegate void BrowserMessageEventHandler(WindowsMessages message);
}

// Namespaces the callers import without using a type of them.
namespace NetDimension.WinForm
{
    internal static class Namespace { }
}

namespace NetDimension.VisualBasic.PowerPacks
{
    internal static class Namespace { }
}
