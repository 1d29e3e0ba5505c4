// Stand-in for the NanUI browser host (a Chromium control for Windows Forms that cannot run here).
// No renderer and no JS engine: in place of the page each window shows a call panel with the URL,
// every registered JS object's functions and properties by their JS names, a box for JSON
// arguments, a Call button, and a log of the results and of every script the code executes.
// A person (or a test, through GlobalObject.Call) drives a page's part through this panel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Chromium;
using Chromium.Event;
using NetDimension.Windows.Imports;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NetDimension.NanUI
{
    [AttributeUsage(AttributeTargets.Class)]
    public class JSObjectAttribute : Attribute
    {
        public string JSName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class JSFunctionAttribute : Attribute
    {
        public string JSName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class JSPropertyAttribute : Attribute
    {
        public string JSName { get; set; }
    }

    public static class Bootstrap
    {
        internal static readonly Dictionary<string, Assembly> Domains = new Dictionary<string, Assembly>();

        public static string ApplicationCacheDirectory { get; set; }

        /// <summary>Runs the two setup actions; there is no runtime to load, so it always succeeds.</summary>
        public static bool Load(ref string errorMessage, Action<CfxSettings> settings = null, Action<CfxCommandLine> commandLine = null)
        {
            settings?.Invoke(new CfxSettings());
            commandLine?.Invoke(new CfxCommandLine());
            return true;
        }

        /// <summary>Pages under http://domain/ are the assembly's resources "AssemblyName.path.with.dots".</summary>
        public static void RegisterAssemblyResources(Assembly assembly, string baseDir, string domain)
        {
            // baseDir is ignored and nothing is served here; FindResource only names the resource
            // a URL maps to, for the log. NanUI serves these resources to the page.
            Domains[domain] = assembly;
        }

        internal static string FindResource(Uri url)
        {
            Assembly assembly;
            if (url == null || !url.IsAbsoluteUri || !Domains.TryGetValue(url.Host, out assembly)) return null;
            var name = assembly.GetName().Name + url.AbsolutePath.Replace('/', '.');
            return assembly.GetManifestResourceNames().Contains(name) ? name : name + " (missing)";
        }
    }

    public class BrowserCore
    {
        readonly Formium owner;

        internal BrowserCore(Formium owner)
        {
            this.owner = owner;
            Browser = new CfxBrowser(owner);
        }

        public CfxBrowser Browser { get; }

        public void ExecuteJavascript(string code) { owner.ExecuteJavascript(code); }

        /// <summary>
        /// This only logs the registered JS object names to the panel, while in CEF a developer
        /// tools window opens.
        /// </summary>
        public void ShowDevTools() { owner.WebBrowser.Log("devtools: " + string.Join(", ", owner.GlobalObject.Objects.Keys)); }
    }

    /// <summary>The JS objects of one window; Call invokes a member by its JS names.</summary>
    public class GlobalObject
    {
        readonly Formium owner;
        internal readonly Dictionary<string, object> Objects = new Dictionary<string, object>();

        internal GlobalObject(Formium owner) { this.owner = owner; }

        public BrowserCore Browser => owner.Core;

        public void RegisterJSObject(object obj)
        {
            var attr = obj.GetType().GetCustomAttribute<JSObjectAttribute>(true);
            Objects[attr?.JSName ?? obj.GetType().Name] = obj;
            owner.WebBrowser.RefreshMembers();
        }

        internal IEnumerable<string> Members()
        {
            foreach (var o in Objects)
            {
                foreach (var m in o.Value.GetType().GetMethods())
                {
                    var f = m.GetCustomAttribute<JSFunctionAttribute>(true);
                    if (f != null)
                        yield return o.Key + "." + (f.JSName ?? m.Name) + "(" + string.Join(", ", m.GetParameters().Select(p => p.HasDefaultValue ? p.Name + "=" + (p.DefaultValue ?? "null") : p.Name)) + ")";
                }
                foreach (var p in o.Value.GetType().GetProperties())
                {
                    var f = p.GetCustomAttribute<JSPropertyAttribute>(true);
                    if (f != null)
                        yield return o.Key + "." + (f.JSName ?? p.Name);
                }
            }
        }

        /// <summary>
        /// Calls the [JSFunction] or [JSProperty] "member" of the JS object "objectName" on the calling
        /// thread (the way a page's call arrives). args: a JSON array (or one JSON value); missing
        /// trailing arguments take the C# defaults. A property is read without arguments, set with one.
        /// </summary>
        public object Call(string objectName, string member, string args = null)
        {
            object obj;
            if (!Objects.TryGetValue(objectName, out obj)) throw new MissingMemberException(objectName + " is not registered");
            var values = string.IsNullOrWhiteSpace(args) ? new JArray() : JToken.Parse(args) as JArray ?? new JArray(JToken.Parse(args));
            var type = obj.GetType();
            var method = type.GetMethods().FirstOrDefault(m => (m.GetCustomAttribute<JSFunctionAttribute>(true)?.JSName ?? (m.IsDefined(typeof(JSFunctionAttribute), true) ? m.Name : null)) == member);
            if (method != null)
            {
                var ps = method.GetParameters();
                var arguments = ps.Select((p, i) => i < values.Count ? Convert(values[i], p.ParameterType)
                    : p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
                try { return method.Invoke(obj, arguments); }
                catch (TargetInvocationException e)
                {
                    Exception inner = e;
                    while (inner is TargetInvocationException && inner.InnerException != null) inner = inner.InnerException;
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(inner).Throw();
                    throw;
                }
            }
            var property = type.GetProperties().FirstOrDefault(p => (p.GetCustomAttribute<JSPropertyAttribute>(true)?.JSName ?? (p.IsDefined(typeof(JSPropertyAttribute), true) ? p.Name : null)) == member);
            if (property == null) throw new MissingMemberException(objectName + "." + member + " does not exist");
            if (values.Count > 0) property.SetValue(obj, Convert(values[0], property.PropertyType));
            return property.GetValue(obj);
        }

        static object Convert(JToken value, Type type)
        {
            // A page may hand an object where the C# side takes its JSON text.
            if (type == typeof(string) && (value.Type == JTokenType.Object || value.Type == JTokenType.Array))
                return value.ToString(Formatting.None);
            return value.ToObject(type);
        }
    }

    /// <summary>The control in place of the page: the call panel.</summary>
    public class WebBrowserControl : UserControl
    {
        readonly Formium owner;
        readonly TextBox url = new TextBox { ReadOnly = true, BorderStyle = BorderStyle.None, Dock = DockStyle.Top };
        readonly ComboBox members = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DropDownWidth = 420, Dock = DockStyle.Left };
        readonly TextBox args = new TextBox { Text = "[]", Dock = DockStyle.Fill };
        readonly Button call = new Button { Text = "Call", Dock = DockStyle.Right, Width = 44 };
        readonly TextBox log = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        readonly List<string> scripts = new List<string>();

        internal WebBrowserControl(Formium owner)
        {
            this.owner = owner;
            var row = new Panel { Dock = DockStyle.Top, Height = args.PreferredHeight };
            row.Controls.Add(args);
            row.Controls.Add(members);
            row.Controls.Add(call);
            row.Resize += (s, e) => members.Width = row.Width * 2 / 5;
            Controls.Add(log);
            Controls.Add(row);
            Controls.Add(url);
            AllowDrop = log.AllowDrop = true;
            DragEnter += OnFilesDragEnter;
            log.DragEnter += OnFilesDragEnter;
            call.Click += (s, e) => CallSelected();
            foreach (Control c in new Control[] { this, url, members, args, call, log })
            {
                // Only KeyUp events reach the keyboard handler, and only the key code is set,
                // whereas CEF also reports raw key down and char events.
                c.KeyUp += (s, e) => owner.KeyboardHandler.Raise(owner, new CfxOnKeyEventEventArgs { Event = new CfxKeyEvent { Type = CfxKeyEventType.KeyUp, WindowsKeyCode = (int)e.KeyCode } });
                c.MouseDown += (s, e) => owner.RaiseMessage(e.Button == MouseButtons.Right ? WindowsMessages.WM_RBUTTONDOWN : WindowsMessages.WM_LBUTTONDOWN);
            }
            Move += (s, e) => owner.RaiseMessage(WindowsMessages.WM_MOVE);
            Resize += (s, e) => owner.RaiseMessage(WindowsMessages.WM_SIZE);
        }

        /// <summary>Every script the code executed in this window, oldest first.</summary>
        public string[] Scripts { get { lock (scripts) return scripts.ToArray(); } }

        /// <summary>Files dropped on the window: what the browser reports as drag data.</summary>
        public void Drop(string[] files)
        {
            owner.DragHandler.Raise(owner, new CfxOnDragEnterEventArgs { DragData = new CfxDragData(files) });
        }

        void OnFilesDragEnter(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;
            e.Effect = DragDropEffects.Copy;
            Drop((string[])e.Data.GetData(DataFormats.FileDrop));
        }

        internal void AddScript(string code)
        {
            lock (scripts) scripts.Add(code);
            Log("js: " + code);
        }

        internal void Log(string line)
        {
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                try { BeginInvoke(new Action(() => Log(line))); } catch (InvalidOperationException) { }
                return;
            }
            log.AppendText((log.TextLength > 0 ? Environment.NewLine : "") + line);
        }

        internal void ShowUrl(Uri value)
        {
            url.Text = value?.ToString() ?? "";
            Log("load: " + url.Text + (Bootstrap.FindResource(value) is string res ? " = resource " + res : ""));
        }

        internal void RefreshMembers()
        {
            var selected = members.SelectedItem;
            members.Items.Clear();
            members.Items.AddRange(owner.GlobalObject.Members().Concat(new[] { "window.open(url, name, width, height)" }).ToArray());
            members.SelectedItem = selected;
            if (members.SelectedIndex < 0) members.SelectedIndex = 0;
        }

        /// <summary>Runs the chosen member on a worker thread, as a page's call arrives from the browser.</summary>
        void CallSelected()
        {
            var item = members.SelectedItem as string;
            if (item == null) return;
            var name = item.Split('(')[0];
            var dot = name.LastIndexOf('.');
            var text = args.Text;
            Log("call: " + name + " " + text);
            new Thread(() =>
            {
                try
                {
                    if (name == "window.open")
                    {
                        var a = JArray.Parse(text);
                        owner.RequireUIThread(() => owner.Popup((string)a[0], (string)a[1], (int)a[2], (int)a[3]));
                        Log("= done");
                        return;
                    }
                    var result = owner.GlobalObject.Call(name.Substring(0, dot), name.Substring(dot + 1), text);
                    Log("= " + (result == null ? "undefined" : JsonConvert.SerializeObject(result)));
                }
                catch (Exception e)
                {
                    Log("error: " + e.GetType().Name + ": " + e.Message);
                }
            }) { IsBackground = true }.Start();
        }
    }

    /// <summary>A window showing the call panel in place of the page.</summary>
    public class Formium : Form
    {
        bool loaded;

        public Formium() : this(null) { }

        public Formium(string url)
        {
            Core = new BrowserCore(this);
            GlobalObject = new GlobalObject(this);
            WebBrowser = new WebBrowserControl(this) { Dock = DockStyle.Fill };
            Controls.Add(WebBrowser);
            Url = ToUri(url);
            WebBrowser.ShowUrl(Url);
            CreateHandle();
        }

        internal BrowserCore Core { get; }
        internal WebBrowserControl WebBrowser { get; }

        public GlobalObject GlobalObject { get; }
        public CfxLoadHandler LoadHandler { get; } = new CfxLoadHandler();
        public CfxLifeSpanHandler LifeSpanHandler { get; } = new CfxLifeSpanHandler();
        public CfxDownloadHandler DownloadHandler { get; } = new CfxDownloadHandler();
        public CfxDragHandler DragHandler { get; } = new CfxDragHandler();
        public CfxKeyboardHandler KeyboardHandler { get; } = new CfxKeyboardHandler();
        public event BrowserMessageEventHandler BrowserMessageEvent;

        protected BrowserCore Chromium => Core;

        public Uri Url { get; private set; }

        public void LoadUrl(string url)
        {
            Url = ToUri(url);
            // Nothing is fetched here, and the load handlers run before LoadUrl returns, whereas
            // NanUI loads the page asynchronously.
            RequireUIThread(() => { WebBrowser.ShowUrl(Url); RaiseLoad(); });
        }

        /// <summary>Logs the script; there is no engine to run it.</summary>
        public void ExecuteJavascript(string code)
        {
            WebBrowser.AddScript(code);
        }

        /// <summary>Runs the action on the window's thread; true when the call had to be marshalled.</summary>
        public bool RequireUIThread(Action action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
                return true;
            }
            action();
            return false;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (!loaded) RaiseLoad();
        }

        internal void RaiseLoad()
        {
            loaded = true;
            LoadHandler.Raise(this);
        }

        internal void RaiseMessage(WindowsMessages message) { BrowserMessageEvent?.Invoke(message); }

        internal void Popup(string url, string name, int width, int height)
        {
            // No window opens and ReturnValue is never read after the handlers run, whereas in CEF
            // the popup opens unless a handler returns true.
            LifeSpanHandler.Raise(this, new CfxOnBeforePopupEventArgs { TargetUrl = url, TargetFrameName = name, WindowInfo = new CfxWindowInfo { Width = width, Height = height } });
        }

        static Uri ToUri(string url)
        {
            Uri uri;
            return Uri.TryCreate(url ?? "", UriKind.RelativeOrAbsolute, out uri) ? uri : null;
        }
    }
}
