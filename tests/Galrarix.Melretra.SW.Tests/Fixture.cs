using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Galrarix.Melretra.SW;
using Newtonsoft.Json;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Galrarix.Melretra.SW.Tests
{
    /// <summary>
    /// Loads the add-in into the stand-in application as examples/SwHost does: on a UI thread that pumps messages,
    /// with cookie 1. One instance for all tests (the add-in's pipe listeners cannot be stopped).
    /// </summary>
    public class AddinFixture : IDisposable
    {
        public SldWorksClass App;
        public SwAddin Addin;
        public string Dir = Path.Combine(Path.GetTempPath(), "swaddin-" + Guid.NewGuid().ToString("N"));
        public string AddinDir = Path.GetDirectoryName(typeof(SwAddin).Assembly.Location);
        Control ui;
        readonly Thread thread;

        public AddinFixture()
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllText(Path.Combine(AddinDir, "Plugin", "Addin_Config.json"), "[]");
            var ready = new ManualResetEvent(false);
            thread = new Thread(() =>
            {
                App = new SldWorksClass();
                Addin = new SwAddin();
                Addin.ConnectToSW(App, 1);
                ui = new Control();
                ui.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(ready.WaitOne(30000));
        }

        /// <summary>Runs the action on the UI thread; fails (instead of hanging) when it does not end, e.g. on a message box.</summary>
        public void OnUi(Action action)
        {
            var call = ui.BeginInvoke(action);
            Assert.True(call.AsyncWaitHandle.WaitOne(30000), "the UI thread is blocked");
            ui.EndInvoke(call);
        }

        /// <summary>Runs the add-in's menu item of that name, as a click in the host does.</summary>
        public void Click(string name)
        {
            var item = App.Menus.First(m => m.DocType == 0 && m.Name == name);
            OnUi(() => App.RunCallback(item.Callback));
        }

        /// <summary>Writes a stand-in document file (JSON, see stubs/SolidWorks/README.md) and returns its path.</summary>
        public string Doc(string name, object content)
        {
            var path = Path.Combine(Dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(content));
            return path;
        }

        public IModelDoc2 Open(string path)
        {
            int errors = 0, warnings = 0;
            return App.OpenDoc6(path, 0, 0, "", ref errors, ref warnings);
        }

        /// <summary>Sends one message to a pipe of the add-in, as the tray program or the BOM tool does.</summary>
        public static void Send(string pipe, object message)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!LocalChannel.SendMessage(pipe, message))
            {
                Assert.True(DateTime.Now < end, "nobody listens on " + pipe);
            }
        }

        public void Dispose()
        {
            try
            {
                OnUi(() => { Addin.DisconnectFromSW(); Application.ExitThread(); });
            }
            catch (Exception) { }
            try { Directory.Delete(Dir, true); } catch (Exception) { }
        }
    }

    [CollectionDefinition("addin")]
    public class AddinCollection : ICollectionFixture<AddinFixture> { }

    /// <summary>Listens on a pipe as the tray program (or the BOM tool) does and keeps each message, until disposed.</summary>
    public sealed class PipeListener : IDisposable
    {
        public readonly BlockingCollection<string> Messages = new BlockingCollection<string>();
        readonly string name;
        readonly Thread thread;
        volatile bool stopped;

        public PipeListener(string name)
        {
            this.name = name;
            var server = NewServer();
            thread = new Thread(() =>
            {
                while (true)
                {
                    server.WaitForConnection();
                    var current = server;
                    if (stopped)
                    {
                        current.Dispose();
                        return;
                    }
                    server = NewServer();
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        using (current)
                        using (var reader = new StreamReader(current, Encoding.UTF8))
                        {
                            var text = reader.ReadToEnd();
                            var value = JsonConvert.DeserializeObject(text);
                            Messages.Add(value is string ? (string)value : text);
                        }
                    });
                }
            }) { IsBackground = true };
            thread.Start();
        }

        NamedPipeServerStream NewServer()
        {
            return new NamedPipeServerStream(name, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.None);
        }

        /// <summary>The next message starting with prefix; "check" probes and other messages are skipped.</summary>
        public string Next(string prefix, int seconds = 15)
        {
            string message;
            var end = DateTime.Now.AddSeconds(seconds);
            while (Messages.TryTake(out message, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
            {
                if (message.StartsWith(prefix))
                {
                    return message;
                }
            }
            throw new TimeoutException("no message " + prefix + " on " + name);
        }

        public void Dispose()
        {
            stopped = true;
            // Ends the listening thread before another listener on the name starts: a pipe's instances share one socket.
            while (thread.IsAlive)
            {
                using (var client = new NamedPipeClientStream(name))
                {
                    try { client.Connect(200); } catch (Exception) { }
                }
                thread.Join(200);
            }
        }
    }
}
