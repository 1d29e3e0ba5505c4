/*
 * Exercises the loaded add-in from outside, as the tray program would. Each test either clicks one
 * of the add-in's menu items on the UI thread or sends a code-prefixed message to
 * md_melretra_to_sw. It then checks the result in one of several places: messages caught by a
 * PipeListener, the document files (JSON written by f.Doc and read back with Read), the open
 * documents, or the host's menus and preferences. Every test shares the single AddinFixture of the
 * "addin" collection, so each test puts its files in its own subfolder of f.Dir. Most tests open
 * their listener before the triggering action, so a server is already waiting when the add-in
 * connects.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Galrarix.Melretra.SW.Tests
{
    /// <summary>The add-in's buttons, its file-open lock and the codes it serves on md_melretra_to_sw.</summary>
    [Collection("addin")]
    public class AddinJobTests
    {
        /// <summary>
        /// Shared across every test class in the "addin" collection, so App, the loaded add-in and
        /// the open documents carry over between tests.
        /// </summary>
        readonly AddinFixture f;
        /// <summary>
        /// The pipe the add-in listens on; tests write codes such as "DriveModel:" or
        /// "RefreshMenu:" to it through AddinFixture.Send.
        /// </summary>
        const string ToSw = "md_melretra_to_sw";
        /// <summary>
        /// The pipe the add-in writes to for the tray program; tests listen on it with PipeListener
        /// to catch what the add-in sends.
        /// </summary>
        const string ToTray = "md_sw_to_melretra";

        public AddinJobTests(AddinFixture f)
        {
            this.f = f;
        }

        /// <summary>
        /// Writes a part with one configuration named 默认 that carries the given properties (an
        /// empty array when props is null) and returns its path.
        /// </summary>
        string Part(string name, object props = null)
        {
            return f.Doc(name, new { configurations = new[] { new { name = "默认", properties = props ?? new object[0] } } });
        }

        /// <summary>
        /// Saved documents are plain JSON, so the add-in's output can be checked field by field
        /// after a save.
        /// </summary>
        static JObject Read(string path)
        {
            return JObject.Parse(File.ReadAllText(path));
        }

        /// <summary>A small exe that writes the marker file when it runs (stands for the tray program or a plugin).</summary>
        static void MakeExe(string exe, string marker)
        {
            // Builds a real executable at exe, so the add-in's process start can be observed
            // through the marker file appearing.
            var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = exe };
            // SerializeObject turns the marker path into a quoted, escaped string literal, so
            // backslashes in a Windows path stay valid C# source.
            var result = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(options,
                "class P { static void Main() { System.IO.File.WriteAllText(" + JsonConvert.SerializeObject(marker) + ", \"run\"); } }");
            // Fails here on a compile error instead of later as a timeout while waiting for the
            // marker.
            Assert.False(result.Errors.HasErrors);
        }

        [Fact]
        public void CheckIn_SavesLocksAndSendsTheTreeWithConfigProperties()
        {
            var bolt = Part("ci/bolt.sldprt", new[] { new { name = "材料", type = 30, value = "Q235" } });
            // Two instances of the same bolt; the second one also carries suppression 0.
            var asm = f.Doc("ci/top.sldasm", new { components = new object[] { new { name = "bolt-1", path = bolt, configuration = "默认" }, new { name = "bolt-2", path = bolt, configuration = "默认", suppression = 0 } } });
            using (var tray = new PipeListener(ToTray))
            {
                var doc = f.Open(asm);
                // Deleting the file while it is open lets the File.Exists check below prove that
                // check-in saved the document again.
                File.Delete(asm);
                f.Click("检入");
                // The message is "CheckIn:" followed by JSON, so the prefix is cut before parsing.
                var sent = JObject.Parse(tray.Next("CheckIn:").Substring("CheckIn:".Length));
                Assert.Equal(asm, (string)sent["Path"]);
                // Both bolt instances, the one with suppression 0 included, are merged into one
                // child with Count 2. That child carries its configuration's properties.
                Assert.Equal(2, (int)sent["Childs"][0]["Count"]);
                Assert.Equal("Q235", (string)sent["Childs"][0]["ConfigProps"][0]["Value"]);
                Assert.True(doc.IsOpenedReadOnly());
                Assert.True(File.Exists(asm));
            }
        }

        [Fact]
        public void CheckOut_SendsTheTreeWithoutProperties()
        {
            var part = Part("co/shaft.sldprt", new[] { new { name = "材料", type = 30, value = "45" } });
            using (var tray = new PipeListener(ToTray))
            {
                f.Open(part);
                f.Click("检出");
                var sent = JObject.Parse(tray.Next("CheckOut:").Substring("CheckOut:".Length));
                Assert.Equal(part, (string)sent["Path"]);
                // Check-out sends no properties, so ConfigProps is JSON null even though the part
                // has one.
                Assert.Equal(JTokenType.Null, sent["ConfigProps"].Type);
            }
        }

        [Fact]
        public void ModuleButtons_SendTheirModuleToTheTray()
        {
            using (var tray = new PipeListener(ToTray))
            {
                foreach (var name in new[] { "外购件", "标准件", "更多插件", "分组维护" })
                {
                    f.Click(name);
                }
                // PipeListener reads each connection on the thread pool, so the four messages can
                // arrive in any order; sorting makes the comparison order-free.
                var sent = Enumerable.Range(0, 4).Select(i => tray.Next("OpenModule")).OrderBy(s => s).ToArray();
                Assert.Equal(new[] { "OpenModulemanage:", "OpenModulemore:", "OpenModuleprodlib:", "OpenModulestandardlib:" }, sent);
            }
        }

        [Fact]
        public void ModuleButton_StartsTheTrayWhenItDoesNotAnswerAndSendsAgain()
        {
            // Placed in the add-in's own folder under the name it starts when the tray does not
            // answer.
            var exe = Path.Combine(f.AddinDir, "sytabex.exe");
            var marker = Path.Combine(f.Dir, "tray-started");
            MakeExe(exe, marker);
            try
            {
                // No listener is open on ToTray at this point, so the add-in's first send finds
                // nobody and it starts the exe.
                f.Click("外购件");
                Helpers.WaitFor(() => File.Exists(marker));
                // The listener opens only after the exe has run, so this message can only come
                // from the add-in's second send.
                using (var tray = new PipeListener(ToTray))
                {
                    Assert.Equal("OpenModuleprodlib:", tray.Next("OpenModule"));
                }
            }
            finally
            {
                // Removed even on failure, so later module-button tests do not start it again.
                File.Delete(exe);
            }
        }

        /// <summary>Puts a plugin into Plugin\ as the tray program does (package, logo, config entry), then RefreshMenu:.</summary>
        string InstallPlugin()
        {
            // Builds the layout the add-in reads: an old version folder v1, a package v2.md, a
            // logo and a config entry whose SoftID v2 names the package.
            var plugin = Path.Combine(f.AddinDir, "Plugin", "demo");
            var build = Path.Combine(f.Dir, "demo-build");
            Directory.CreateDirectory(Path.Combine(plugin, "v1"));
            Directory.CreateDirectory(build);
            var marker = Path.Combine(f.Dir, "plugin-started");
            MakeExe(Path.Combine(build, "demo.exe"), marker);
            // FastZip.CreateZip(zip, sourceDir, recurse: false, filter: "") packs the files at the
            // top of the build folder, which here is demo.exe.
            new FastZip().CreateZip(Path.Combine(plugin, "v2.md"), build, false, "");
            using (var logo = new Bitmap(20, 20))
            {
                logo.Save(Path.Combine(f.AddinDir, "Plugin", "Logo", "demo.jpg"), ImageFormat.Jpeg);
            }
            // FilePath mixes '/' and '\\' separators and points into v2, which exists only after
            // the package is unpacked.
            File.WriteAllText(Path.Combine(f.AddinDir, "Plugin", "Addin_Config.json"),
                "[{\"Name\":\"演示插件\",\"FilePath\":" + JsonConvert.SerializeObject(f.AddinDir + "/Plugin\\demo\\v2\\demo.exe") + ",\"SoftKey\":\"demo\",\"SoftID\":\"v2\",\"MenuType\":1,\"SubItems\":[],\"IsFixed\":false,\"VisibleToolBar\":true}]");
            AddinFixture.Send(ToSw, "RefreshMenu:");
            // The add-in handles RefreshMenu: asynchronously, so this waits until the new menu
            // item appears before any assertion runs.
            Helpers.WaitFor(() => f.App.Menus.Any(m => m.Name == "演示插件"));
            return marker;
        }

        [Fact]
        public void RefreshMenu_RebuildsMenusAndToolbarFromTheConfig()
        {
            InstallPlugin();
            // Only the doc-type-0 menu is compared, with separators left out, so the plugin's
            // position among the fixed items can be checked.
            var menus = f.App.Menus.Where(m => m.DocType == 0 && !m.IsSeparator).ToList();
            Assert.Equal(new[] { "检入", "检出", "外购件", "标准件", "演示插件", "更多插件", "分组维护" }, menus.Select(m => m.Name));
            // Callback names match the item's index in this list: the plugin at index 4 has
            // CallBack_4 and 分组维护 at index 6 has CallBack_6.
            Assert.Equal("CallBack_4", menus[4].Callback);
            Assert.Equal("CallBack_6", menus[6].Callback);
            var group = f.App.CommandManagers.Single().Groups.Single();
            // The toolbar group lists the same buttons as the menu except the last, 分组维护.
            Assert.Equal(new[] { "检入", "检出", "外购件", "标准件", "演示插件", "更多插件" }, group.Items.Select(i => i.Name));
            // The JPEG logo written by InstallPlugin is also present as a .bmp after the refresh.
            Assert.True(File.Exists(Path.Combine(f.AddinDir, "Plugin", "Logo", "demo.bmp")));
        }

        [Fact]
        public void RefreshMenu_GroupOfHiddenButtonsWithoutLogo_StillBuildsMenusAndTabs()
        {
            // A MenuType 2 group whose only entry is hidden from the toolbar and whose SoftKey has
            // no logo file.
            File.WriteAllText(Path.Combine(f.AddinDir, "Plugin", "Addin_Config.json"), "[{\"Name\":\"工具组\",\"MenuType\":2,\"SubItems\":[{\"Name\":\"隐藏项\",\"SoftKey\":\"nologo\",\"VisibleToolBar\":false}]}]");
            AddinFixture.Send(ToSw, "RefreshMenu:");
            Helpers.WaitFor(() => f.App.Menus.Any(m => m.Name == "隐藏项"));
            // The menu item can appear before the tabs are rebuilt, so the tab layout is awaited
            // separately: three tabs with two boxes each.
            Helpers.WaitFor(() => f.App.CommandManagers.Single().Tabs.Count == 3 && f.App.CommandManagers.Single().Tabs.All(t => t.Boxes.Count == 2));
            Assert.Empty(f.App.CommandManagers.Single().Tabs[0].Boxes[1].CommandIDs);
        }

        [Fact]
        public void DriveModel_ReportsAFailedDriveAndStillClearsTheFolder()
        {
            var left = Part("df/left.sldprt");
            // Appending "x" and "y" gives paths that do not exist, so the drive has to fail.
            var entity = new DriveModelEntity { ModelPath = left + "x", MainModelPath = left + "x", SavePath = left + "y" };
            Assert.ThrowsAny<Exception>(() => new SwModel().DriveModel(entity));
            // left.sldprt sits in the same folder as the missing model, and it is deleted even
            // though DriveModel threw.
            Assert.False(File.Exists(left));
        }

        [Fact]
        public void PluginButton_UnpacksTheNewestPackageAndStartsThePlugin()
        {
            var marker = InstallPlugin();
            f.Click("演示插件");
            Helpers.WaitFor(() => File.Exists(marker));
            var plugin = Path.Combine(f.AddinDir, "Plugin", "demo");
            // The v2.md package is unpacked into a v2 folder, the package itself is removed, and
            // the older v1 folder is deleted.
            Assert.True(File.Exists(Path.Combine(plugin, "v2", "demo.exe")));
            Assert.False(File.Exists(Path.Combine(plugin, "v2.md")));
            Assert.False(Directory.Exists(Path.Combine(plugin, "v1")));
        }

        [Fact]
        public void FileOpen_LocksTheDocumentAndReportsItToTheTray()
        {
            var part = Part("lock/plate.sldprt");
            using (var tray = new PipeListener(ToTray))
            {
                ModelDoc2 doc = null;
                int errors;
                // Opens through the host on its UI thread, so the add-in's file-open handling runs
                // as it would for a user's open.
                f.OnUi(() => doc = f.App.OpenDocument(part, out errors));
                // A descending sort puts "OpenDrawingStart:" ahead of "OpenDrawingEnd:" whichever
                // of the two arrived first.
                var sent = new[] { tray.Next("OpenDrawing"), tray.Next("OpenDrawing") }.OrderByDescending(m => m).ToArray();
                Assert.Equal("OpenDrawingStart:success", sent[0]);
                var end = JObject.Parse(sent[1].Substring("OpenDrawingEnd:".Length));
                Assert.Equal(part, (string)end["Path"]);
                Assert.True(doc.IsOpenedReadOnly());
            }
        }

        [Fact]
        public void MountCodes_AddTheAddinFoldersToTheFileLocations()
        {
            var dir = f.AddinDir + "\\";
            // The first entry holds an older 迈迪模板 folder, which the mount is expected to replace;
            // the second entry must survive.
            f.App.SetUserPreferenceStringValue(6, "D:\\旧\\迈迪模板;D:\\模板");
            f.App.SetUserPreferenceStringValue(8, "D:\\模板\\零件.prtdot");
            AddinFixture.Send(ToSw, "MountMDFileTemplate:");
            AddinFixture.Send(ToSw, "MountHJLKLib:");
            AddinFixture.Send(ToSw, "MountMDMaterialLib:");
            // Waits on preference 28, set by the last of the three codes sent.
            Helpers.WaitFor(() => f.App.GetUserPreferenceStringValue(28) != "");
            // Only the 迈迪模板 entry is swapped for the add-in's folder; the rest of the list keeps
            // its order.
            Assert.Equal(dir + "迈迪模板;D:\\模板", f.App.GetUserPreferenceStringValue(6));
            Assert.Equal(dir + "WeldProfiles", f.App.GetUserPreferenceStringValue(29));
            Assert.Equal(dir + "迈迪材质", f.App.GetUserPreferenceStringValue(28));
            // Preference 8 is left as it was.
            Assert.Equal("D:\\模板\\零件.prtdot", f.App.GetUserPreferenceStringValue(8));
            Assert.True(f.App.Visible);
        }

        [Fact]
        public void DriveModel_Part_SetsFeaturesConfigurationDimensionsAndSavesAs()
        {
            var src = f.Doc("dm/src/块.sldprt", new
            {
                configurations = new[] { new { name = "默认" } },
                features = new object[] { new { name = "凸台-拉伸1", type = "Extrusion" }, new { name = "孔组", type = "FtrFolder", suppressed = true }, new { name = "倒角1", type = "Chamfer" } },
                dimensions = new[] { new { name = "D1@草图1", type = 0, value = 0.05 }, new { name = "D2@草图1", type = 1, value = 0.5 } },
                equations = new[] { "\"D1@草图1\" = 50" },
            });
            // A .mdprt file beside the source, used to check that cleanup of the source folder
            // spares it.
            File.WriteAllText(Path.Combine(f.Dir, "dm/src/keep.mdprt"), "");
            var save = Path.Combine(f.Dir, "dm", "out", "块-1.sldprt");
            Directory.CreateDirectory(Path.GetDirectoryName(save));
            var entity = new
            {
                ModelPath = src, MainModelPath = src, ModelName = "块-1", SavePath = save,
                DimensionParams = new[]
                {
                    new { N = "D1@草图1", V = "2500", T = "Dimension" }, new { N = "D2@草图1", V = "90", T = "Dimension" },
                    new { N = "倒角1", V = "", T = "OffFeature" }, new { N = "孔组", V = "", T = "OnFeature" }, new { N = "", V = "规格A", T = "ConfigName" },
                },
            };
            AddinFixture.Send(ToSw, "DriveModel:" + JsonConvert.SerializeObject(entity));
            // The source file vanishing marks the end of the job, because the add-in clears the
            // source after saving.
            Helpers.WaitFor(() => !File.Exists(src));
            var saved = Read(save);
            // The given length is in millimetres: 2500 is saved as 2.5, that is 2500 / 1000.
            Assert.Equal(2.5, (double)saved["dimensions"][0]["value"]);
            // The given angle is in degrees: 90 is saved as π/2 radians.
            Assert.Equal(Math.PI / 2, (double)saved["dimensions"][1]["value"], 6);
            // OffFeature suppresses 倒角1 and OnFeature unsuppresses 孔组, giving false, false, true
            // in file order.
            Assert.Equal(new[] { false, false, true }, saved["features"].Select(x => (bool?)x["suppressed"] ?? false));
            // ConfigName renames the only configuration, 默认, to 规格A.
            Assert.Equal("规格A", (string)saved["configurations"][0]["name"]);
            // The equation is removed from the saved part, so it cannot overwrite the driven D1.
            Assert.Null(saved["equations"]);
            Assert.True(File.Exists(Path.Combine(f.Dir, "dm/src/keep.mdprt")));
        }

        [Fact]
        public void DriveModel_Assembly_DrivesItsPartsAndConfigurationsIntoTheSaveFolder()
        {
            var bolt = f.Doc("da/src/零件/Bolt.SLDPRT", new
            {
                configurations = new[] { new { name = "默认" }, new { name = "长" } },
                dimensions = new[] { new { name = "D1@草图1", type = 0, value = 0.01 } },
            });
            var asm = f.Doc("da/src/Top.SLDASM", new { components = new[] { new { name = "Bolt-1", path = bolt, configuration = "默认" } } });
            var save = Path.Combine(f.Dir, "da", "out", "x.sldasm");
            var entity = new
            {
                ModelPath = asm, MainModelPath = asm, ModelName = "新装配", SavePath = save,
                DimensionParams = new[] { new { N = "D1@草图1@Bolt<1>", V = "20", T = "Dimension" }, new { N = "Bolt<1>", V = "长", T = "ConfigSel" } },
            };
            AddinFixture.Send(ToSw, "DriveModel:" + JsonConvert.SerializeObject(entity));
            Helpers.WaitFor(() => !File.Exists(asm));
            var outDir = Path.GetDirectoryName(save);
            // The assembly is saved under ModelName, not under the file name in SavePath, which is
            // only used for its folder.
            var comp = Read(Path.Combine(outDir, "新装配.sldasm"))["components"][0];
            Assert.Equal("长", (string)comp["configuration"]);
            // The driven part is copied into the output folder with a lower-case extension, and
            // the component path is repointed to that copy.
            Assert.Equal(Path.Combine(outDir, "Bolt.sldprt"), ((string)comp["path"]).Replace('\\', '/'));
            // 20 mm becomes 0.02 m inside the copied part.
            Assert.Equal(0.02, (double)Read(Path.Combine(outDir, "Bolt.sldprt"))["dimensions"][0]["value"], 6);
            // Only the top level of the source folder is checked; the 零件 subfolder is not looked
            // at.
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(asm)));
        }

        [Fact]
        public void PropWrite_NameLeavesASavedDocumentsTitle()
        {
            // A box of 0.1 x 0.02 x 0.005 m, read back below in millimetres.
            var doc = f.Open(f.Doc("pw/Shaft.SLDPRT", new { box = new[] { 0, 0, 0, 0.1, 0.02, 0.005 } }));
            using (var card = new PipeListener("PropWriteChannel"))
            {
                // Each write is answered on PropWriteChannel with a JSON object; Next("{") takes
                // that object.
                AddinFixture.Send(ToSw, "PropWriteChannel:" + JsonConvert.SerializeObject(new { MsgType = 0, Prop = new[] { new { Name = "名称", Value = "传动轴", IsWriteCustom = true } }, SavePath = "" }));
                Assert.True((bool)JObject.Parse(card.Next("{"))["State"]);
                AddinFixture.Send(ToSw, "PropWriteChannel:" + JsonConvert.SerializeObject(new { MsgType = 0, Prop = new[] { new { Name = "规格", Value = "M8", IsWriteCustom = true } } }));
                Assert.True((bool)JObject.Parse(card.Next("{"))["State"]);
                AddinFixture.Send(ToSw, "PropWriteChannel:" + JsonConvert.SerializeObject(new { MsgType = 1, IsLoadNow = false, IsAsmsSelect = false }));
                // MsgType 1 returns data whose BLCC holds the box in millimetres: 0.1 m is 100,
                // 0.02 m is 20 and 0.005 m is 5.
                Assert.Equal(new[] { 100.0, 20.0, 5.0 }, JObject.Parse(card.Next("{"))["Data"]["BLCC"].Select(x => (double)x));
            }
            Assert.Equal("传动轴", doc.Extension.CustomPropertyManager[""].Get("名称"));
            // Writing 名称 changes the custom property but not the title of the saved document.
            Assert.Equal("Shaft.SLDPRT", doc.GetTitle());
        }

        [Fact]
        public void DriveStep_LoadsTheForeignFile()
        {
            var step = Path.Combine(f.Dir, "axle.step");
            // Only a STEP header; the file just has to exist and carry the .step extension.
            File.WriteAllText(step, "ISO-10303-21;");
            AddinFixture.Send(ToSw, "DriveStep:" + step);
            Helpers.WaitFor(() => f.App.ActiveDoc != null && f.App.ActiveDoc.GetTitle() == "axle.step");
        }

        [Fact]
        public void SetModelSuppressState_SuppressesTheNamedComponentsThenRestoresThem()
        {
            var bolt = Part("ss/bolt.sldprt");
            var nut = Part("ss/nut.sldprt");
            // bolt starts at suppression 3; nut gets no suppression value.
            var asm = f.Doc("ss/top.sldasm", new { components = new object[] { new { name = "bolt-1", path = bolt, suppression = 3 }, new { name = "nut-1", path = nut } } });
            var comps = ((AssemblyDoc)f.Open(asm)).GetComponents(false).Cast<Component2>().ToArray();
            AddinFixture.Send(ToSw, "SetModelSuppressState:" + JsonConvert.SerializeObject(new { AssemblyPath = asm, State = 0, SubPaths = new[] { bolt } }));
            // State 0 sets the named component to 0 and leaves the other one alone; nut reads 2.
            Helpers.WaitFor(() => comps[0].GetSuppression() == 0);
            Assert.Equal(2, comps[1].GetSuppression());
            AddinFixture.Send(ToSw, "SetModelSuppressState:" + JsonConvert.SerializeObject(new { AssemblyPath = asm, State = 1, SubPaths = new[] { bolt } }));
            // State 1 brings bolt back to the 3 it had before.
            Helpers.WaitFor(() => comps[0].GetSuppression() == 3);
        }

        [Fact]
        public void CloseModelAndCloseDrawing_CloseTheDocuments()
        {
            var a = Part("cl/a.sldprt");
            var b = Part("cl/b.sldprt");
            var drw = f.Doc("cl/a.slddrw", new { sheets = new[] { new { name = "图纸1", paperSize = 6 } } });
            var docs = new[] { f.Open(a), f.Open(b), f.Open(drw) };
            // CloseModel takes a JSON array of paths, while CloseDrawing takes one bare path.
            AddinFixture.Send(ToSw, "CloseModel:" + JsonConvert.SerializeObject(new[] { a, b }));
            AddinFixture.Send(ToSw, "CloseDrawing:" + drw);
            Helpers.WaitFor(() => !f.App.OpenDocuments.Intersect(docs.Cast<ModelDoc2>()).Any());
        }

        [Fact]
        public void SetReadOnlyState_LocksAndUnlocksTheDocument()
        {
            var doc = f.Open(Part("ro/p.sldprt"));
            var path = doc.GetPathName();
            AddinFixture.Send(ToSw, "SetReadOnlyState:" + JsonConvert.SerializeObject(new { Path = path, ReadOnly = true }));
            Helpers.WaitFor(() => doc.IsOpenedReadOnly());
            AddinFixture.Send(ToSw, "SetReadOnlyState:" + JsonConvert.SerializeObject(new { Path = path, ReadOnly = false }));
            Helpers.WaitFor(() => !doc.IsOpenedReadOnly());
        }

        [Fact]
        public void RewardTool_IsForwardedToTheTray()
        {
            using (var tray = new PipeListener(ToTray))
            {
                // The code is passed to the tray unchanged, with its argument.
                AddinFixture.Send(ToSw, "RewardTool:0501");
                Assert.Equal("RewardTool:0501", tray.Next("RewardTool:"));
            }
        }

        [Fact]
        public void SendMessage_WaitingForOneChannelHoldsUpNoOther()
        {
            // A fresh pipe name, so no listener from another test can answer.
            var name = "late_" + Guid.NewGuid().ToString("N");
            var late = new System.Threading.ManualResetEventSlim();
            // Nobody listens yet; timeout -1 keeps this send waiting and calls late.Set once it
            // gets through.
            LocalChannel.SendMessage(name, "late", -1, late.Set);
            using (var other = new PipeListener(name + "_other"))
            {
                // This send must finish within 5 s even while the send above is still waiting for
                // its listener.
                LocalChannel.SendMessage(name + "_other", "now", 5000);
                Assert.Equal("now", other.Next("now"));
            }
            // Opening the listener lets the waiting send complete, which fires the callback.
            using (new PipeListener(name))
            {
                Assert.True(late.Wait(10000));
            }
        }

        [Fact]
        public void RunPlugin_StartsAToolThatHasNoPluginFolder()
        {
            var exe = Path.Combine(f.Dir, "loose.exe");
            var marker = Path.Combine(f.Dir, "loose-started");
            MakeExe(exe, marker);
            // A random key ensures no Plugin folder exists for it, so RunPlugin has to start the
            // given exe directly.
            SwToolFunc.RunPlugin("loose" + Guid.NewGuid().ToString("N"), exe);
            Helpers.WaitFor(() => File.Exists(marker));
        }
    }
}
