/*
 * These tests click the worm and wheel build handlers of frmExpert_Worm and check the part that
 * becomes the active document in AllData.iSwApp. Build drives the form, saves that document to a
 * temporary .SLDPRT, parses the file as JSON and deletes it. Dim, Features and Prop then look up
 * values by name in the parsed JSON. The last test points AllData.StartUpPath at a temporary copy
 * of the templates with a sketch renamed, and restores the path in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interop.Office.Core;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using SolidWorks.Interop.sldworks;
using Xunit;

namespace WormGearAndWormDesign.Tests
{
    /// <summary>Building the worm and the wheel in the SolidWorks stand-in, with the parameter table.</summary>
    public class BuildTests
    {
        /// <summary>Clicks the build button and returns the new active document as saved JSON, and the messages.</summary>
        static JObject Build(string button, string z1, out ModelDoc2 doc, out string title, out System.Collections.Generic.List<string> said)
        {
            // The form is disposed before the document is read; the result of the build lives in
            // the application's active document, not in the form.
            using (var f = new frmExpert_Worm())
            {
                f.Show();
                // The start count goes in before the click: the worm test passes "2" and the wheel
                // test passes "1".
                Ui.Field<Control>(f, "numZ1").Text = z1;
                // Any message box raised during the click is answered and its text collected, so a
                // modal box cannot stall the test.
                said = Ui.Answer(() => Ui.Click(f, button));
            }
            doc = (ModelDoc2)AllData.iSwApp.ActiveDoc;
            title = doc.GetTitle();
            // A fresh GUID name gives each save its own file. SaveAs is asserted before the file
            // is read, so a failed save stops the test here rather than at the parse.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".SLDPRT");
            Assert.True(doc.SaveAs(file));
            var json = JObject.Parse(File.ReadAllText(file));
            File.Delete(file);
            return json;
        }

        static double Dim(JObject doc, string name)
        {
            // First throws if no dimension has that name, so a renamed dimension fails the test at
            // this point.
            return (double)doc["dimensions"].First(d => (string)d["name"] == name)["value"];
        }

        static string[] Features(JObject doc)
        {
            return doc["features"].Select(x => (string)x["name"]).ToArray();
        }

        static string Prop(JToken props, string name)
        {
            // Throws if the property is missing and returns the raw string value.
            return (string)props.First(p => (string)p["name"] == name)["value"];
        }

        [Fact]
        public void WormIsBuiltFromItsTemplateWithTheParameterTable()
        {
            ModelDoc2 doc;
            string title;
            System.Collections.Generic.List<string> said;
            // An Excel the user opened just before is not the one the export started: it keeps running.
            string excel = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "EXCEL");
            // A copy of /bin/sleep named EXCEL runs for 60 seconds, so during the build there is a
            // process with that name that the build did not start.
            Directory.CreateDirectory(Path.GetDirectoryName(excel));
            File.Copy("/bin/sleep", excel);
            var users = System.Diagnostics.Process.Start(excel, "60");
            JObject j = Build("btnOK1_Click", "2", out doc, out title, out said);
            // The sleeper must still be running after the build, which shows the export ended only
            // the Excel it started.
            Assert.False(users.HasExited);
            users.Kill();
            Directory.Delete(Path.GetDirectoryName(excel), true);
            Assert.Empty(said);
            // The title carries the start count set in numZ1 (2) and the module (2.5).
            Assert.Equal("蜗杆2×2.5", title);
            Assert.Equal(0.0137, Dim(j, "da1@草图1"), 6);
            Assert.Equal(0.038, Dim(j, "B1@草图1"), 6);
            Assert.Equal(0.01615, Dim(j, "df1@草图3"), 6);
            // The expected value is π·2.5/2 divided by 1000, about 0.003927, so this half-pitch
            // dimension is compared in metres.
            Assert.Equal(Math.PI * 2.5 / 2000, Dim(j, "0.5px@草图3"), 6);
            // The circular pattern count equals the start count; the wheel test expects 27, its
            // tooth count.
            Assert.Equal(2, Dim(j, "Z@阵列(圆周)1"));
            // Assert.Subset takes the superset first, so each of the three names must appear among
            // the features, and other features may exist too.
            Assert.Subset(Features(j).ToHashSet(), new[] { "螺旋线/涡状线1", "切除-扫描1", "阵列(圆周)1" }.ToHashSet());
            // Properties for the whole document are read through the API, while the
            // configuration-specific ones below are read from the saved JSON.
            var props = doc.Extension.get_CustomPropertyManager("");
            Assert.Equal("2", props.Get("齿数"));
            Assert.Equal("12.58", props.Get("导程角"));
            var config = j["configurations"].First(c => (string)c["name"] == (string)j["activeConfiguration"]);
            Assert.Equal("27", Prop(config["properties"], "配对齿轮齿数"));
            Assert.Equal("2.5", Prop(config["properties"], "轴向模数"));
            // The leading space is part of the expected grade text.
            Assert.Equal(" 5-5-5", Prop(config["properties"], "精度等级"));
            // Two embedded objects are expected. The first is a file that HSSFWorkbook opens, the
            // parameter table, with the label 轴向模数 in row 1, cell 0. The second is report.txt.
            var files = j["oleObjects"].Select(o => (string)o["file"]).ToArray();
            Assert.Equal(2, files.Length);
            Assert.EndsWith("report.txt", files[1]);
            using (var s = File.OpenRead(files[0]))
                Assert.Equal("轴向模数", new HSSFWorkbook(s).GetSheetAt(0).GetRow(1).GetCell(0).StringCellValue);

            using (var f = new frmExpert_Worm())
            {
                f.Show();
                var m = Ui.Field<ComboBox>(f, "cmbM");
                // Making the combo box editable lets a module that is not in its list be typed.
                m.DropDownStyle = ComboBoxStyle.DropDown;
                // InputExcel is called with true after the module 31.5 is typed; the last message
                // must report that no row was found (找不到).
                said = Ui.Answer(() => { m.Text = "31.5"; Ui.Call(f, "InputExcel", true); });
                Assert.Contains("找不到", said.Last());
            }
        }

        [Fact]
        public void WheelIsBuiltWithKeywayToothSketchAndPattern()
        {
            ModelDoc2 doc;
            string title;
            System.Collections.Generic.List<string> said;
            JObject j = Build("btnOK2_Click", "1", out doc, out title, out said);
            Assert.Equal("蜗轮27×2.5", title);
            // 0.04495 m is the same centre distance, 44.95, that the form shows as txta.
            Assert.Equal(0.04495, Dim(j, "a@草图2"), 6);
            Assert.Equal(0.0087, Dim(j, "rg2@草图1"), 6);
            Assert.Equal(0.01918, Dim(j, "B2@草图1"), 6);
            Assert.Equal(0.018125, Dim(j, "hole@草图1"), 6);
            Assert.Equal(0.006, Dim(j, "键槽宽度@键槽草图"), 6);
            Assert.Equal(0.0125625, Dim(j, "t1@键槽草图"), 6);
            Assert.Equal(27, Dim(j, "Z@阵列(圆周)1"));
            // Sketch 草图3 is the tooth profile; its segments must include a line, a spline and an
            // arc.
            var sketch = j["features"].First(x => (string)x["name"] == "草图3");
            Assert.Subset(sketch["segments"].Select(s => (string)s["name"]).ToHashSet(), new[] { "Line1", "Spline1", "Arc1" }.ToHashSet());
            Assert.Subset(Features(j).ToHashSet(), new[] { "螺旋线/涡状线1", "切除-扫描1", "阵列(圆周)1" }.ToHashSet());
            Assert.Equal("27", doc.Extension.get_CustomPropertyManager("").Get("齿数"));
        }

        [Fact]
        public void BuildStopsWhenTheHelixIsNotThereAfterThePrompt()
        {
            // The real startup path is kept so the finally block can restore it.
            string home = AllData.StartUpPath, dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "gear"));
            // The database is copied unchanged, so only the templates differ from the real ones.
            File.Copy(Path.Combine(home, "gear.db"), Path.Combine(dir, "gear.db"));
            foreach (string name in new[] { "Worm.prtdot", "WGear.prtdot" })
            {
                // Without the sketch 草图2 no helix is made.
                var t = JObject.Parse(File.ReadAllText(Path.Combine(home, "gear", name)));
                // Renaming 草图2 to 草图9 in both templates leaves the build without the sketch it
                // looks up.
                t["features"].First(x => (string)x["name"] == "草图2")["name"] = "草图9";
                File.WriteAllText(Path.Combine(dir, "gear", name), t.ToString());
            }
            // From here on, builds load their templates from the temporary folder.
            AllData.StartUpPath = dir;
            try
            {
                ModelDoc2 doc;
                string title;
                System.Collections.Generic.List<string> said;
                Build("btnOK1_Click", "2", out doc, out title, out said);
                // The worm build's first message mentions the helix (螺旋线).
                Assert.Contains("螺旋线", said[0]);
                Build("btnOK2_Click", "1", out doc, out title, out said);
                // The wheel build's first message reports that the cut-sweep of the tooth form
                // failed.
                Assert.Contains("切除扫描齿形没有成功", said[0]);
            }
            finally
            {
                // The path is restored even when an assertion fails, so later tests use the real
                // templates.
                AllData.StartUpPath = home;
                Directory.Delete(dir, true);
            }
        }
    }
}
