/*
 * Tests the tools script object against the host and listener processes that the constructor
 * starts: installing, opening, upgrading, saving and uninstalling a tool, sending model commands
 * to the add-in, and reading file state and setting modify dates. Messages for the add-in are read
 * by a Galrarix.Peer.exe listener on md_melretra_to_sw. Each output line is JSON-decoded into
 * received, and Received waits for, then removes, the first message with a given prefix. Zip
 * builds the archives that the tool and model calls read. xUnit creates a new instance for each
 * test, so each test gets new processes, which Dispose kills.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace sytabex.Tests
{
    public class ToolsTests : IDisposable
    {
        readonly Process sw, sldworks;
        /// <summary>
        /// Filled from the listener's output thread and read by Received, so every access locks it.
        /// </summary>
        readonly List<string> received = new List<string>();

        public ToolsTests()
        {
            // SolidWorks: examples/SwHost, its add-in's channel in a temp folder of its own so that the messages reach the listener below
            sldworks = App.Spawn(Path.GetFullPath(Path.Combine(App.Dir, "../../../../examples/SwHost/bin/Debug/SLDWORKS.exe")), "",
                "TMPDIR=" + Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "swhost")).FullName);
            // The listener prints "ready" first and then each message as a JSON string on its own
            // line.
            sw = App.Spawn("Galrarix.Peer.exe", "listen md_melretra_to_sw");
            var ready = false;
            sw.OutputDataReceived += (s, e) =>
            {
                if (e.Data == "ready") ready = true;
                else if (e.Data != null) lock (received) received.Add(JsonConvert.DeserializeObject<string>(e.Data));
            };
            sw.BeginOutputReadLine();
            // The constructor blocks until the listener is ready, so no message sent by a test is
            // missed.
            Helpers.WaitFor(() => ready);
        }

        public void Dispose()
        {
            foreach (var p in new[] { sw, sldworks }) if (!p.HasExited) p.Kill();
        }

        string Received(string prefix)
        {
            string found = null;
            Helpers.WaitFor(() => { lock (received) found = received.FirstOrDefault(m => m.StartsWith(prefix)); return found != null; });
            // The matched message is removed, so a later Received with the same prefix, such as
            // the repeated RefreshMenu:, waits for a new message.
            lock (received) received.Remove(found);
            return found;
        }

        /// <summary>Each name an entry: a file's bytes, or else the name's.</summary>
        static void Zip(string zip, string password, params string[] names)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            using (var s = new ZipOutputStream(File.Create(zip)) { Password = password })
            {
                foreach (var name in names)
                {
                    // Entries are flat, named by file name only; a name that is not an existing
                    // file becomes an entry holding the name's own UTF-8 bytes.
                    s.PutNextEntry(new ZipEntry(Path.GetFileName(name)));
                    var bytes = File.Exists(name) ? File.ReadAllBytes(name) : System.Text.Encoding.UTF8.GetBytes(name);
                    s.Write(bytes, 0, bytes.Length);
                }
            }
        }

        [Fact]
        public void InstallOpenUpgradeSaveAndUninstallATool()
        {
            var chat = App.Chat;
            Assert.NotEqual("failed", chat.Js("tools", "getConfig"));
            var dir = Path.Combine(App.Dir, "Plugin", "mytool");
            // a tool that loads a DLL of its own, which marks its own folder
            var build = Directory.CreateDirectory(Path.Combine(App.Dir, "mytool-build")).FullName;
            var lib = Path.Combine(build, "lib.dll");
            var csharp = CodeDomProvider.CreateProvider("CSharp");
            // lib.dll's Ran writes a "ran" file into the running program's base folder, so the
            // file shows which folder the tool ran from.
            Assert.False(csharp.CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = lib },
                "public static class Lib { public static void Ran() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"ran\", \"\"); } }").Errors.HasErrors);
            Assert.False(csharp.CompileAssemblyFromSource(new CompilerParameters(new[] { lib }, Path.Combine(build, "tool.exe")) { GenerateExecutable = true },
                "static class Tool { static void Main() { Lib.Ran(); } }").Errors.HasErrors);
            // The archive is named after the SoftID 101 and placed in the tool's Plugin folder.
            Zip(Path.Combine(dir, "101.md"), null, Path.Combine(build, "tool.exe"), lib);
            var tool = "{\"Name\":\"我的工具\",\"FilePath\":\"tool.exe\",\"SoftKey\":\"mytool\",\"SoftID\":101}";
            var installed = JObject.Parse((string)chat.Js("tools", "install", tool));
            Received("RefreshMenu:");
            Assert.Contains(JsonConvert.SerializeObject(installed["FilePath"]), (string)chat.Js("tools", "getInstalledTools"));

            // on a thread of its own: a not-found box would block it
            var open = System.Threading.Tasks.Task.Run(() => chat.Js("tools", "open", "mytool", (string)installed["FilePath"]));
            // The marker must appear in Plugin/mytool/101, which shows that the tool ran from the
            // folder named after its SoftID, together with its DLL.
            Helpers.WaitFor(() => File.Exists(Path.Combine(dir, "101", "ran")));
            Assert.Equal("success", open.Result);

            chat.Js("tools", "upgrade", tool.Replace("我的工具", "我的工具2"));
            Received("RefreshMenu:");
            var config = (string)chat.Js("tools", "getConfig");
            Assert.Contains("我的工具2", config);
            // Saving and uninstalling must each return success and each send its own RefreshMenu
            // message.
            foreach (var result in new[] { chat.Js("tools", "saveConfig", config), chat.Js("tools", "uninstall", "mytool", "101") })
            {
                Assert.Equal("success", result);
                Received("RefreshMenu:");
            }
            Assert.DoesNotContain("mytool", (string)chat.Js("tools", "getInstalledTools"));
        }

        [Fact]
        public void ModelMessagesReachTheAddInAndTheirCallbacksThePage()
        {
            var chat = App.Chat;
            var models = Path.Combine(App.Dir, "models");
            Zip(Path.Combine(models, "m1", "m1.zip"), "PART_ARCHIVE_PASSWORD", "轴.SLDPRT");
            chat.Js("tools", "driveModel", "{\"ModelPath\":\"/models/m1/m1.zip\",\"SavePath\":\"/models/out/轴.SLDPRT\"}", "onDrive");
            // Substring(11) skips the 11 characters of "DriveModel:", leaving the JSON whose
            // MainModelPath must point at the part inside the archive.
            Assert.EndsWith("轴.SLDPRT", (string)JObject.Parse(Received("DriveModel:").Substring(11))["MainModelPath"]);
            chat.Executed("onDrive('success')");
            // an archive that does not open: the page is told, the archive stays
            File.WriteAllText(Path.Combine(models, "m1", "m2.zip"), "not a zip");
            chat.Js("tools", "driveModel", "{\"ModelPath\":\"/models/m1/m2.zip\",\"SavePath\":\"/models/out/m2.SLDPRT\"}", "onBad");
            chat.Executed("onBad('failed')");
            Assert.True(File.Exists(Path.Combine(models, "m1", "m2.zip")));

            Zip(Path.Combine(models, "s1.zip"), "STEP_ARCHIVE_PASSWORD", "s1.step");
            Directory.CreateDirectory(Path.Combine(models, "out"));
            chat.Js("tools", "driveStep", "{\"ModelPath\":\"/models/s1.zip\",\"SavePath\":\"/models/out/s1.step\"}");
            Assert.EndsWith("/models/out/s1.step", Received("DriveStep:"));
            Assert.True(File.Exists(Path.Combine(models, "out", "s1.step")));

            // Each entry is a script method and a message prefix; "closeModel CloseModel:" calls
            // closeModel with ["closeModel"] and expects the add-in to get
            // CloseModel:["closeModel"].
            foreach (var call in new[] { "setModelSuppressState SetModelSuppressState:", "setModelReadOnly SetReadOnlyState:", "closeModel CloseModel:" })
            {
                var names = call.Split(' ');
                chat.Js("tools", names[0], "[\"" + names[0] + "\"]", "on" + names[0]);
                Assert.Equal(names[1] + "[\"" + names[0] + "\"]", Received(names[1]));
                chat.Executed("on" + names[0] + "()");
            }
            foreach (var call in new[] { "installMdFileTemplate MountMDFileTemplate:", "installHJLKLib MountHJLKLib:", "installMdMaterialLib MountMDMaterialLib:" })
            {
                // These install calls return success and must each send their message to the
                // add-in.
                Assert.Equal("success", chat.Js("tools", call.Split(' ')[0]));
                Received(call.Split(' ')[1]);
            }
            Directory.Delete(models, true);
        }

        [Fact]
        public void FileStateAndModifyDate()
        {
            var busy = Path.Combine(App.Dir, "busy.SLDPRT");
            var free = Path.Combine(App.Dir, "free.SLDPRT");
            File.WriteAllText(free, "free");
            File.WriteAllText(busy, "");
            string state = null;
            // tail -f keeps busy.SLDPRT open while checkFileState is polled until it reports a
            // file; only that file may be listed, not free.SLDPRT.
            var holder = Process.Start("tail", "-f \"" + busy + "\"");
            try { Helpers.WaitFor(() => (state = (string)App.Chat.Js("tools", "checkFileState", JsonConvert.SerializeObject(new[] { busy, free }))) != "[]"); }
            finally { holder.Kill(); }
            Assert.Equal(busy, (string)JArray.Parse(state).Single()["FilePath"]);
            App.Chat.Js("tools", "setFileModifyDate", JsonConvert.SerializeObject(new[] { new { FilePath = free, FileModifyDate = new DateTime(2020, 5, 6, 7, 8, 9) } }));
            // The last write time read back must equal the local time that was passed in.
            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), File.GetLastWriteTime(free));
        }
    }
}
