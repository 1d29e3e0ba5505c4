/*
 * Checks the BOM service: JSON commands with a CommandType go to BomServerChannel, and each answer
 * comes back as one JSON object on BomClientChannel. Bom pairs the send with a listener and
 * returns the answer. Part, Sheet, Asm and Comp write the JSON documents the commands read. Names
 * folds the answer's rows into "Name/RefCount/Index" strings, so tree shape, merging and numbering
 * can be compared in one line.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace Galrarix.Melretra.SW.Tests
{
    /// <summary>The BOM commands sent as JSON objects to BomServerChannel, answered on BomClientChannel.</summary>
    [Collection("addin")]
    public class BomCommandTests
    {
        /// <summary>
        /// The collection-wide fixture, shared with AddinJobTests, so documents opened by earlier
        /// tests can still be open.
        /// </summary>
        readonly AddinFixture f;

        public BomCommandTests(AddinFixture f)
        {
            this.f = f;
        }

        /// <summary>Sends a command as the BOM tool does and returns the Result it gets back.</summary>
        static JObject Bom(object command)
        {
            // The listener has to exist before the command is sent, since the answer goes to
            // BomClientChannel as soon as the work is done.
            using (var client = new PipeListener("BomClientChannel"))
            {
                AddinFixture.Send("BomServerChannel", JObject.FromObject(command));
                // Skips any message that is not a JSON object and waits up to 30 s, because
                // reading a tree can take a while.
                return JObject.Parse(client.Next("{", 30));
            }
        }

        /// <summary>
        /// Every part has configuration 默认 with 材料 = 钢. material and box are only filled in when
        /// given; otherwise they serialize as null.
        /// </summary>
        string Part(string name, string material = null, double[] box = null)
        {
            return f.Doc(name, new
            {
                configurations = new[] { new { name = "默认", properties = new[] { new { name = "材料", type = 30, value = "钢" } }, material = material == null ? null : new { database = "材料库", name = material } } },
                box,
            });
        }

        /// <summary>
        /// A part whose solid-body folder holds one cut-list item with body 钣金1 and a 钣金厚度 of 2.
        /// </summary>
        string Sheet(string name)
        {
            return f.Doc(name, new
            {
                features = new[] { new { name = "实体", type = "SolidBodyFolder", features = new[] { new { name = "切割清单项目1", type = "CutListFolder", bodies = new[] { "钣金1" }, properties = new[] { new { name = "钣金厚度", type = 30, value = "2" } } } } } },
            });
        }

        string Asm(string name, params object[] components)
        {
            return f.Doc(name, new { components });
        }

        /// <summary>
        /// Merge copies each key of flags into the component and overwrites a key of the same name.
        /// For example, { suppression = 0 } adds a suppression state.
        /// </summary>
        static object Comp(string name, string path, object flags = null)
        {
            var c = JObject.FromObject(new { name, path, configuration = "默认" });
            if (flags != null)
            {
                c.Merge(JObject.FromObject(flags));
            }
            return c;
        }

        /// <summary>
        /// Gives, for example, "top/1/1,plate/2/1" for a top row and one part used twice.
        /// </summary>
        static string Names(JObject result)
        {
            return string.Join(",", result["Data"].Select(t => t["Name"] + "/" + t["RefCount"] + "/" + t["Index"]));
        }

        [Fact]
        public void Init_ReadsTheTreeWithPropertiesComputedFieldsScreenshotsAndCutLists()
        {
            var plate = Part("bi/plate.sldprt", box: new[] { 0, 0, 0, 0.1, 0.05, 0.02 });
            var sheet = Sheet("bi/sheet.sldprt");
            var drawing = f.Open(f.Doc("bi/top.SLDDRW", new { sheets = new[] { new { name = "图纸1", paperSize = 8 } } }));
            f.Open(Asm("bi/top.sldasm", Comp("plate-1", plate), Comp("plate-2", plate), Comp("sheet-1", sheet)));
            var img = Directory.CreateDirectory(Path.Combine(f.Dir, "bi", "img")).FullName;
            // The $-prefixed names are computed fields rather than custom properties; images and
            // saved cut-list parts go under FilePath.
            var result = Bom(new { CommandType = 1, LoadConfig = new { Properties = new[] { "材料", "$包络尺寸", "$三维截图", "$钣金厚度", "$纸张大小" }, IsReadWedPartProp = true, IsSaveSubPart = true, FilePath = img } });
            Assert.Equal(1, (int)result["ResultType"]);
            // plate-1 and plate-2 merge into one row with RefCount 2. The cut-list item follows
            // its sheet part and is numbered from 1 among its own siblings.
            Assert.Equal("top/1/1,plate/2/1,sheet/1/2,切割清单项目1/1/1", Names(result));
            var row = result["Data"][1]["PropList"];
            Assert.Equal("钢", (string)row["材料"]);
            // The box of 0.1 x 0.05 x 0.02 m is written as millimetres joined by 'x'.
            Assert.Equal("100x50x20", (string)row["$包络尺寸"]);
            Assert.True(File.Exists((string)row["$三维截图"]));
            Assert.Equal("2", (string)result["Data"][3]["PropList"]["$钣金厚度"]);
            // IsSaveSubPart saves each cut-list item as its own part in a folder named after the
            // sheet part.
            Assert.True(File.Exists(Path.Combine(f.Dir, "bi", "sheet", "切割清单项目1.SLDPRT")));
            // The paper size comes from the drawing with the top's name; paperSize 8 is reported
            // as A3.
            Assert.Equal("A3", (string)result["Data"][0]["PropList"]["$纸张大小"]);
            // Reading the paper size leaves the already open drawing open.
            Assert.Contains(drawing, f.App.OpenDocuments);
        }

        [Fact]
        public void Init_IgnoringAssembliesKeepsTheCutListsOfTheParts()
        {
            f.Open(Asm("ia/top.sldasm", Comp("plain-1", Part("ia/plain.sldprt")), Comp("sheet-1", Sheet("ia/sheet.sldprt"))));
            var result = Bom(new { CommandType = 1, LoadConfig = new { IsIgnoreAssembly = true, IsReadWedPartProp = true } });
            // The top assembly row is dropped, but the sheet part still brings its cut-list row.
            Assert.Equal("plain/1/1,sheet/1/2,切割清单项目1/1/1", Names(result));
        }

        [Fact]
        public void Init_LeavesOutWhatTheIgnoreFiltersName()
        {
            var speedPak = f.Doc("fl/spk.sldprt", new { configurations = new[] { new { name = "默认", speedPak = true } } });
            // Apart from plain-1, each component carries one trait (a name, a flag or a SpeedPak
            // configuration) that one of the filters below names.
            f.Open(Asm("fl/top.sldasm", Comp("plain-1", Part("fl/plain.sldprt")), Comp("GB5782-1", Part("fl/GB5782.sldprt")),
                Comp("hid-1", Part("fl/hid.sldprt"), new { hidden = true }), Comp("env-1", Part("fl/env.sldprt"), new { envelope = true }),
                Comp("exc-1", Part("fl/exc.sldprt"), new { excludeFromBOM = true }), Comp("mir-1", Part("fl/mir.sldprt"), new { mirrored = true }),
                Comp("spk-1", speedPak), Comp("sup-1", Part("fl/sup.sldprt"), new { suppression = 0 })));
            var result = Bom(new
            {
                CommandType = 1,
                LoadConfig = new { IsIgnoreMirrorPart = true, IsIgnoreNotInDetail = true, IsIgnoreSpeedPak = true, IsIgnoreHidden = true, IsIgnoreEnveloped = true, IsIgnoreStandardPart = true, IsIgnoreZipPart = true },
            });
            // Only the top and plain are left once all seven filters are on.
            Assert.Equal("top/1/1,plain/1/1", Names(result));
        }

        [Fact]
        public void Init_MergesDuplicatesUnderOneParentAndRenumbersSiblings()
        {
            var bolt = f.Doc("du/bolt.sldprt", new { configurations = new[] { new { name = "默认" }, new { name = "长" } } });
            var nut = Part("du/nut.sldprt");
            var sub = Asm("du/sub.sldasm", Comp("nut-1", nut));
            f.Open(Asm("du/top.sldasm", Comp("bolt-1", bolt), Comp("nut-1", nut), Comp("bolt-2", bolt),
                JObject.FromObject(new { name = "bolt-3", path = bolt, configuration = "长" }), Comp("sub-1", sub), Comp("sub-2", sub)));
            var result = Bom(new { CommandType = 1, LoadConfig = new { } });
            // Merging needs the same file, the same configuration and the same parent. bolt-3
            // (configuration 长) is therefore its own row, while the nut inside sub stays separate
            // from top's nut and restarts at index 1.
            Assert.Equal("top/1/1,bolt/2/1,nut/1/2,bolt/1/3,sub/2/4,nut/1/1", Names(result));
        }

        [Fact]
        public void Init_OfAnUnsavedDocumentGivesRowsWithoutABox()
        {
            var step = Path.Combine(f.Dir, "shaft.step");
            File.WriteAllText(step, "ISO-10303-21;");
            f.App.LoadFile(step);
            // The loaded STEP document has never been saved, so no box is available.
            var result = Bom(new { CommandType = 1, LoadConfig = new { Properties = new[] { "$包络尺寸", "$长" }, ReadType = 2 } });
            // The missing box gives empty strings, not a failure.
            Assert.Equal("", (string)result["Data"][0]["PropList"]["$包络尺寸"]);
            Assert.Equal("", (string)result["Data"][0]["PropList"]["$长"]);
        }

        [Fact]
        public void Open_OpensEachFileAndReadsIt()
        {
            var a = Part("op/a.sldprt");
            var b = Part("op/b.sldprt");
            var noViews = f.Doc("op/noviews.slddrw", new { sheets = new[] { new { name = "图纸1" } } });
            // The missing file and the drawing without views yield no rows, and the remaining rows
            // keep their input order.
            var result = Bom(new { CommandType = 2, FilePath = new[] { a, Path.Combine(f.Dir, "op", "missing.sldprt"), b, noViews }, LoadConfig = new { Properties = new[] { "材料" }, DisplayStyle = 2 } });
            Assert.Equal(2, (int)result["ResultType"]);
            Assert.Equal("a/1/1,b/1/1", Names(result));
            Assert.Equal("钢", (string)result["Data"][1]["PropList"]["材料"]);
            var open = f.App.OpenDocuments.Select(d => d.GetPathName()).ToList();
            Assert.Contains(a, open);
            Assert.Contains(b, open);
        }

        [Fact]
        public void OpenSingle_OpensAndActivates_AndAnswersWhenTheFileDoesNotOpen()
        {
            var part = Part("os/single.sldprt");
            // ResultType 3 comes back, and the file is opened and made the active document.
            Assert.Equal(3, (int)Bom(new { CommandType = 3, FilePath = part })["ResultType"]);
            Assert.Equal(part, f.App.ActiveDoc.GetPathName());
            var broken = Path.Combine(f.Dir, "os", "broken.sldprt");
            File.WriteAllText(broken, "not a document");
            // A file that cannot be opened still gets an answer with ResultType 3, so the caller
            // is not left waiting.
            Assert.Equal(3, (int)Bom(new { CommandType = 3, FilePath = broken })["ResultType"]);
        }

        [Fact]
        public void LoadResource_GivesTheFlatTreeOfTheActiveModel()
        {
            var bolt = Part("lr/bolt.sldprt");
            var nut = Part("lr/nut.sldprt");
            // sub-1 is given suppression 0 and is still listed with its own nut.
            f.Open(Asm("lr/top.sldasm", Comp("bolt-1", bolt), Comp("bolt-2", bolt), Comp("nut-1", nut), Comp("sub-1", Asm("lr/sub.sldasm", Comp("nut-1", nut)), new { suppression = 0 })));
            var result = Bom(new { CommandType = 4 });
            Assert.Equal(4, (int)result["ResultType"]);
            Assert.Equal("top/1/1,bolt/2/1,nut/1/2,sub/1/3,nut/1/1", Names(result));
            var rows = result["Data"];
            // Level is the depth in the tree, and rows are listed depth-first.
            Assert.Equal(new[] { 0, 1, 1, 1, 2 }, rows.Select(r => (int)r["Level"]));
            // Each child's ParentKey is the Key of the row it sits under, here nut under top.
            Assert.Equal((string)rows[0]["Key"], (string)rows[2]["ParentKey"]);
            Assert.Equal(".sldprt", (string)rows[2]["Type"]);
            Assert.Equal(bolt, (string)rows[1]["PropList"]["$路径"]);
        }

        static object Node(string path, object props = null)
        {
            // The node shape the BOM tool sends back; Name is the file name without its extension.
            return new { FilePath = path, Name = Path.GetFileNameWithoutExtension(path), ConfigName = "默认", PropList = props ?? new { } };
        }

        /// <summary>
        /// An empty config name reads the document-level properties; a configuration name reads
        /// that configuration's.
        /// </summary>
        static string Prop(IModelDoc2 doc, string config, string name)
        {
            return doc.Extension.CustomPropertyManager[config].Get(name);
        }

        [Fact]
        public void WriteDrawSize_WritesThePaperSizeOfTheSameNamedDrawing_OrTheNodesOwnValue()
        {
            // A part saved with an .SLDASM extension, so its name matches the drawing's,
            // Top.SLDDRW.
            var part = Part("wd/Top.SLDASM");
            f.Doc("wd/Top.SLDDRW", new { sheets = new[] { new { name = "图纸1", paperSize = 8 } } });
            var doc = f.Open(part);
            // PropType 1 takes the paper size from the same-named drawing: paperSize 8 is written
            // as A3 at document level.
            var result = Bom(new { CommandType = 5, PropertyName = "图幅", PropType = 1, Nodes = new[] { Node(part) } });
            Assert.Equal("成功写入1个零部件！", (string)result["SucccessMessage"]);
            Assert.Equal("A3", Prop(doc, "", "图幅"));
            // PropType 0 writes the value the node itself carries for the property.
            Bom(new { CommandType = 5, PropertyName = "图幅", PropType = 0, Nodes = new[] { Node(part, new Newtonsoft.Json.Linq.JObject { { "图幅", "A0" } }) } });
            Assert.Equal("A0", Prop(doc, "", "图幅"));
        }

        [Fact]
        public void WriteProperties_WritesTheInputValueAChosenPropertyOrAComputedValue()
        {
            var part = Part("wp/wp.sldprt", "铝合金", new[] { 0, 0, 0, 0.2, 0.01, 0.03 });
            var doc = f.Open(part);
            var nodes = new[] { Node(part, new JObject { { "代号", "A-01" } }) };
            // PropType 1 writes InputValue at document level.
            var result = Bom(new { CommandType = 6, PropertyName = "备注", InputValue = "急件", PropType = 1, Nodes = nodes });
            Assert.Equal("成功写入1个零部件！", (string)result["SucccessMessage"]);
            // PropType 2 writes the value named by SelectValue, and writes it to the node's
            // configuration 默认.
            Bom(new { CommandType = 6, PropertyName = "图号", SelectValue = "代号", PropType = 2, Nodes = nodes });
            Bom(new { CommandType = 6, PropertyName = "材质", SelectValue = "材料", PropType = 2, Nodes = nodes });
            Bom(new { CommandType = 6, PropertyName = "规格", SelectValue = "$包络尺寸", PropType = 2, Nodes = nodes });
            Assert.Equal("急件", Prop(doc, "", "备注"));
            Assert.Equal("A-01", Prop(doc, "默认", "图号"));
            // 材料 gives the material name 铝合金, not the custom property 钢.
            Assert.Equal("铝合金", Prop(doc, "默认", "材质"));
            // The box 0.2 x 0.01 x 0.03 m becomes 200x10x30, kept in the given axis order.
            Assert.Equal("200x10x30", Prop(doc, "默认", "规格"));
        }

        [Fact]
        public void ScreenShot_WritesOneImagePerViewAndClosesWhatItOpened()
        {
            var active = f.Open(Part("sc/active.sldprt"));
            var part = Part("sc/shot.sldprt");
            var img = Directory.CreateDirectory(Path.Combine(f.Dir, "sc", "img")).FullName;
            var result = Bom(new { CommandType = 7, Props = new[] { "$三维截图", "$前视图" }, FilePath = new[] { part }, LoadConfig = new { FilePath = img } });
            Assert.Equal(5, (int)result["ResultType"]);
            var shots = result["Data"][0]["PropList"];
            // Each image is named after the part plus the view, so $三维截图 gives shot_等轴测.jpg.
            Assert.EndsWith("shot_等轴测.jpg", (string)shots["$三维截图"]);
            Assert.EndsWith("shot_前视图.jpg", (string)shots["$前视图"]);
            Assert.True(File.Exists((string)shots["$三维截图"]) && File.Exists((string)shots["$前视图"]));
            // The part opened just for the screenshots is closed afterwards, and the document
            // active before the command stays active.
            Assert.DoesNotContain(f.App.OpenDocuments, d => d.GetPathName() == part);
            Assert.Same(active, f.App.ActiveDoc);
        }
    }
}
