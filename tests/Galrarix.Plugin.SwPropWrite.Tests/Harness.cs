using Galrarix.Plugin.SwPropWrite;
using Galrarix.Plugin.SwPropWrite.Core;
using Galrarix.Plugin.SwPropWrite.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Galrarix.Plugin.SwPropWrite.Tests
{
    /// <summary>
    /// Runs the card on one UI thread and plays the add-in's side of the pipes: it receives on
    /// md_melretra_to_sw and answers on PropWriteChannel as the add-in does.
    /// </summary>
    public static class Harness
    {
        public static readonly string ConfigFolder;
        static Form host;
        static readonly BlockingCollection<string> received = new BlockingCollection<string>();

        static Harness()
        {
            string home = Path.Combine(Path.GetTempPath(), "swpropwrite-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(home, true); } catch { } };
            ConfigFolder = Common.ConfigFolder;
        }

        /// <summary>Starts the UI thread and the add-in's pipe once (outside the static constructor,
        /// which these threads would wait for).</summary>
        static void Start()
        {
            if (host != null) return;
            var ready = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                host = new Form();
                var h = host.Handle;
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();
            var server = new Thread(() =>
            {
                var pipe = new NamedPipeServerStream("md_melretra_to_sw", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
                while (true)
                {
                    var current = pipe;
                    current.WaitForConnection();
                    pipe = new NamedPipeServerStream("md_melretra_to_sw", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
                    using (var reader = new StreamReader(current))
                        received.Add(JsonConvert.DeserializeObject<string>(reader.ReadToEnd()));
                    current.Dispose();
                }
            }) { IsBackground = true };
            server.Start();
        }

        /// <summary>Runs f on the UI thread; a dialog that f leaves open fails the test instead of hanging it.</summary>
        public static T Ui<T>(Func<T> f)
        {
            Start();
            IAsyncResult r = host.BeginInvoke(f);
            Assert.True(r.AsyncWaitHandle.WaitOne(10000), "the UI thread is held by a dialog");
            return (T)host.EndInvoke(r);
        }

        public static void Ui(Action a) { Ui(() => { a(); return 0; }); }

        /// <summary>Fresh config files and model record, then the card shown as Program starts it.</summary>
        public static Main Open(Action<string> prepare = null)
        {
            // Whatever an earlier failed test left open goes first, so no modal box blocks this card.
            Ui(() => Application.OpenForms.Cast<Form>().Where(f => f != host).ToList().ForEach(f => { if (f.Modal) f.DialogResult = DialogResult.Cancel; else f.Close(); }));
            foreach (var f in Directory.GetFiles(ConfigFolder)) File.Delete(f);
            prepare?.Invoke(ConfigFolder);
            Common.GlobalModelInfo = new ModelInfo();
            while (received.TryTake(out _)) { }
            return Ui(() => { var m = new Main(); m.Show(); return m; });
        }

        public static void Close(Form form) { Ui(() => form.Close()); }

        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(o);
            }
        }

        public static void Click(Main card, string item) { Ui(() => Field<ToolStripItem>(card, item).PerformClick()); }

        /// <summary>The next message the add-in receives with this prefix, e.g. "PropWriteChannel:{...}"
        /// (messages other programs on this machine send to the add-in's pipe are passed over).</summary>
        public static string Receive(string prefix)
        {
            string msg;
            do Assert.True(received.TryTake(out msg, 5000), "the add-in received nothing");
            while (!msg.StartsWith(prefix));
            return msg;
        }

        /// <summary>The next request sent with the PropWriteChannel prefix, parsed.</summary>
        public static JObject Request()
        {
            string msg = Receive("PropWriteChannel:");
            return JObject.Parse(msg.Substring("PropWriteChannel:".Length));
        }

        public static void Reply(object msg)
        {
            using (var pipe = new NamedPipeClientStream("PropWriteChannel"))
            {
                pipe.Connect(2000);
                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(msg));
                pipe.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>A ReadProp answer as the add-in builds it for a part "轴.SLDPRT".</summary>
        public static object ModelReply(bool isLoadNow, bool asmsSelect, params object[] props)
        {
            return new
            {
                MsgType = 1, State = true, IsLoadNow = isLoadNow,
                Data = new
                {
                    Props = props, ModelFullPath = "/tmp/轴.SLDPRT", ModelName = "轴.SLDPRT", ConfigName = "默认",
                    BLCC = new[] { 100.0, 50.0, 20.0 }, DwgSize = (string)null, IsLoadNow = isLoadNow, FileType = 1,
                    IsAsmsSelect = asmsSelect, SWMass = 1.5, SWMaterial = "45", SWVolume = 0.2, SWSurfaceArea = 0.3
                }
            };
        }

        public static object Prop(string name, string value, bool custom)
        {
            return new { Name = name, Value = value, Expression = value, IsWriteCustom = custom };
        }

        /// <summary>Waits for a dialog with this caption; returns its text (message boxes) and closes it with result.</summary>
        public static string Dialog(string caption, DialogResult result = DialogResult.OK)
        {
            for (int i = 0; i < 100; i++)
            {
                Form box = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption && f.Visible));
                if (box != null)
                {
                    return Ui(() =>
                    {
                        string text = Field<string>(box, "msgbox_text");
                        box.DialogResult = result;
                        return text;
                    });
                }
                Thread.Sleep(50);
            }
            throw new Exception("no dialog " + caption);
        }

        public static string[] RowNames(Main card)
        {
            return Ui(() => Field<Panel>(card, "panelProp").Controls.Cast<ucPropInfo>().Select(r => r.propInfoModel.Name).ToArray());
        }

        public static string RowValue(Main card, string name)
        {
            return Ui(() => Field<Panel>(card, "panelProp").Controls.Cast<ucPropInfo>().First(r => r.propInfoModel.Name == name).GetValue);
        }

        public static void SetRowValue(Main card, string name, string value)
        {
            Ui(() => Field<ComboBox>(Field<Panel>(card, "panelProp").Controls.Cast<ucPropInfo>().First(r => r.propInfoModel.Name == name), "cmbValue").Text = value);
        }

        public static GlobalCheckModel Check() { return GlobalCheck.GetCheckModel(); }
    }
}
