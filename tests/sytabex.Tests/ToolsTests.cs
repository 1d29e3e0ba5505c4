using System;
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
    /// <summary>
    /// The page functions of the tools object. The SolidWorks side is a listener on the add-in's
    /// pipe md_melretra_to_sw (Galrarix.Peer) and a process named SLDWORKS, which some functions
    /// look for (a copy of sleep: a mono-run exe is named mono-sgen here).
    /// </summary>
    public class ToolsTests : IDisposable
    {
        readonly Process sw, sldworks;
        readonly string sldworksExe = Path.Combine(Path.GetTempPath(), "SLDWORKS");
        readonly List<string> received = new List<string>();

        public ToolsTests()
        {
            File.Copy("/bin/sleep", sldworksExe, true);
            sldworks = Process.Start(sldworksExe, "120");
            sw = App.Spawn("Galrarix.Peer.exe", "listen md_melretra_to_sw");
            var ready = false;
            sw.OutputDataReceived += (s, e) =>
            {
                if (e.Data == "ready") ready = true;
                else if (e.Data != null) lock (received) received.Add(JsonConvert.DeserializeObject<string>(e.Data));
            };
            sw.BeginOutputReadLine();
            App.WaitFor(() => ready);
        }

        public void Dispose()
        {
            if (!sw.HasExited) sw.Kill();
            sw.Dispose();
            sldworks.Kill();
            sldworks.Dispose();
            File.Delete(sldworksExe);
        }

        string Received(string prefix)
        {
            string found = null;
            App.WaitFor(() => { lock (received) found = received.FirstOrDefault(m => m.StartsWith(prefix)); return found != null; });
            lock (received) received.Remove(found);
            return found;
        }

        static void Zip(string zip, string password, params string[] names)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            using (var s = new ZipOutputStream(File.Create(zip)) { Password = password })
            {
                foreach (var name in names)
                {
                    s.PutNextEntry(new ZipEntry(name));
                    var bytes = System.Text.Encoding.UTF8.GetBytes("#!/bin/sh\necho " + name + " > \"$(dirname \"$0\")/ran\"\n");
                    s.Write(bytes, 0, bytes.Length);
                }
            }
        }

        [Fact]
        public void InstallOpenUpgradeSaveAndUninstallATool()
        {
            var chat = App.Chat;
            var plugin = Path.Combine(App.Dir, "Plugin");
            Zip(Path.Combine(plugin, "mytool", "101.md"), null, "tool.sh");
            var installed = JObject.Parse((string)chat.Js("tools", "install", "{\"Name\":\"我的工具\",\"FilePath\":\"tool.sh\",\"SoftKey\":\"mytool\",\"SoftID\":101}"));
            Assert.Equal("RefreshMenu:", Received("RefreshMenu:"));
            Assert.True(File.Exists(Path.Combine(plugin, "mytool", "101", "tool.sh")));
            var tools = JArray.Parse((string)chat.Js("tools", "getInstalledTools"));
            Assert.Equal((string)installed["FilePath"], (string)tools.Single(t => (string)t["softKey"] == "mytool")["softFilePath"]);

            Process.Start("chmod", "+x \"" + Path.Combine(plugin, "mytool", "101", "tool.sh") + "\"").WaitForExit();
            // a path from "/" is relative to the program's folder (a Linux absolute path is not told apart)
            Assert.Equal("success", chat.Js("tools", "open", "mytool", "/Plugin/mytool/101/tool.sh"));
            App.WaitFor(() => File.Exists(Path.Combine(plugin, "mytool", "101", "ran")));

            Assert.Equal("failed", chat.Js("tools", "upgrade", "not json"));
            Assert.Contains("\"SoftKey\":\"mytool\"", (string)chat.Js("tools", "upgrade", "{\"Name\":\"我的工具2\",\"FilePath\":\"tool.sh\",\"SoftKey\":\"mytool\",\"SoftID\":101}"));
            Received("RefreshMenu:");

            var config = (string)chat.Js("tools", "getConfig");
            Assert.Contains("我的工具2", config);
            Assert.Equal("success", chat.Js("tools", "saveConfig", config));
            Received("RefreshMenu:");

            Assert.Equal("success", chat.Js("tools", "uninstall", "mytool", "101"));
            Received("RefreshMenu:");
            Assert.DoesNotContain("mytool", (string)chat.Js("tools", "getInstalledTools"));
            Assert.False(Directory.Exists(Path.Combine(plugin, "mytool", "101")));
        }

        [Fact]
        public void ModelMessagesReachTheAddInAndTheirCallbacksThePage()
        {
            var chat = App.Chat;
            var models = Path.Combine(App.Dir, "models");
            Zip(Path.Combine(models, "m1", "m1.zip"), "PART_ARCHIVE_PASSWORD", "轴.sldprt");
            chat.Js("tools", "driveModel", "{\"ModelPath\":\"/models/m1/m1.zip\",\"SavePath\":\"/models/out/轴.SLDPRT\",\"DimensionParams\":[]}", "onDrive");
            var drive = JObject.Parse(Received("DriveModel:").Substring("DriveModel:".Length));
            Assert.Equal("轴", (string)drive["ModelName"]);
            Assert.EndsWith("轴.sldprt", (string)drive["MainModelPath"]);
            chat.Executed("onDrive('success')");

            Zip(Path.Combine(models, "s1.zip"), "STEP_ARCHIVE_PASSWORD", "s1.step");
            Directory.CreateDirectory(Path.Combine(models, "out"));
            chat.Js("tools", "driveStep", "{\"ModelPath\":\"/models/s1.zip\",\"SavePath\":\"/models/out/s1.step\"}");
            Assert.EndsWith("/models/out/s1.step", Received("DriveStep:"));
            Assert.True(File.Exists(Path.Combine(models, "out", "s1.step")));

            chat.Js("tools", "setModelSuppressState", "{\"Path\":\"a\"}", "onSuppress");
            Assert.Equal("SetModelSuppressState:{\"Path\":\"a\"}", Received("SetModelSuppressState:"));
            chat.Executed("onSuppress()");
            chat.Js("tools", "setModelReadOnly", "{\"Path\":\"b\"}", "onReadOnly");
            Assert.Equal("SetReadOnlyState:{\"Path\":\"b\"}", Received("SetReadOnlyState:"));
            chat.Executed("onReadOnly()");
            chat.Js("tools", "closeModel", "[\"c\"]", "onClose");
            Assert.Equal("CloseModel:[\"c\"]", Received("CloseModel:"));
            chat.Executed("onClose()");

            Assert.Equal("success", chat.Js("tools", "installMdFileTemplate"));
            Received("MountMDFileTemplate:");
            Assert.Equal("success", chat.Js("tools", "installHJLKLib"));
            Received("MountHJLKLib:");
            Assert.Equal("success", chat.Js("tools", "installMdMaterialLib"));
            Received("MountMDMaterialLib:");
            Directory.Delete(models, true);
        }

        [Fact]
        public void FileStateAndModifyDate()
        {
            var chat = App.Chat;
            var busy = Path.Combine(App.Dir, "busy.SLDPRT");
            var free = Path.Combine(App.Dir, "free.SLDPRT");
            File.WriteAllText(free, "free");
            using (new FileStream(busy, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                var state = JArray.Parse((string)chat.Js("tools", "checkFileState", JsonConvert.SerializeObject(new[] { busy, free })));
                Assert.Equal(busy, (string)state.Single()["FilePath"]);
                Assert.True((bool)state.Single()["IsUse"]);
            }
            chat.Js("tools", "setFileModifyDate", JsonConvert.SerializeObject(new[] { new { FilePath = free, FileModifyDate = new DateTime(2020, 5, 6, 7, 8, 9) } }));
            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), File.GetLastWriteTime(free));
            File.Delete(busy);
            File.Delete(free);
        }
    }
}
