/*
 * Tests the BOM tool's reshot dialog and its helper extensions. The dialog tests seed the shared
 * LoadConfig singleton's Properties list and reach the form's private controls by field name
 * through reflection. ReScreenShotEvent receives the ticked view names, and its bool result
 * decides whether the dialog hides. The remaining tests cover the TreeView node helpers, the NPOI
 * cell helpers on an HSSF workbook, and GetImage, which draws a key into an "icon" folder beside
 * the assembly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using Xunit;

namespace Galrarix.WinForm.BomTool.Tests
{
    public class BomToolTests
    {
        static T Field<T>(ReShotForm form, string name)
        {
            // The name must match a private designer field exactly; a renamed field makes GetField
            // return null and the cast fails.
            return (T)typeof(ReShotForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static string Texts(IEnumerable<TreeNode> nodes)
        {
            return string.Join(" ", nodes.Select(n => n.Text));
        }

        [Fact]
        public void DialogTicksFromLoadConfigAndOkHandsTheTickedViewsOn()
        {
            // Properties is static shared state, so it is cleared first; each listed view name
            // should come back as a ticked box when the form shows.
            LoadConfig.Instance.Value.Properties.Clear();
            LoadConfig.Instance.Value.Properties.AddRange(new[] { "$正视图", "$三维截图" });
            List<string> chosen = null;
            bool answer = false;
            using (var form = new ReShotForm())
            {
                // The handler records the names OK hands on and returns answer, which the test
                // flips to steer whether the dialog stays open.
                form.ReScreenShotEvent = props => { chosen = new List<string>(props); return answer; };
                form.Show();
                Assert.True(Field<CheckBox>(form, "checkBox16").Checked);
                Assert.True(Field<CheckBox>(form, "checkBox14").Checked);
                Assert.False(Field<CheckBox>(form, "checkBox17").Checked);

                // Unticking checkBox16 drops "$正视图" and ticking checkBox21 adds "$下视图", so OK
                // should hand on exactly the two names expected below.
                Field<CheckBox>(form, "checkBox16").CheckState = CheckState.Unchecked;
                Field<CheckBox>(form, "checkBox21").CheckState = CheckState.Checked;
                Field<Button>(form, "btnOK").PerformClick();
                Assert.Equal(new[] { "$三维截图", "$下视图" }, chosen);
                // A false return from the handler keeps the dialog visible.
                Assert.True(form.Visible);

                answer = true;
                Field<Button>(form, "btnOK").PerformClick();
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void DialogOkWithNothingTickedWarnsAndStaysOpen()
        {
            LoadConfig.Instance.Value.Properties.Clear();
            bool called = false;
            string warning = null;
            using (var form = new ReShotForm())
            using (var timer = new Timer { Interval = 200 })
            {
                form.ReScreenShotEvent = props => called = true;
                form.Show();
                timer.Tick += (s, e) =>
                {
                    foreach (var open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        warning = open.Text;
                        open.Close();
                    }
                };
                timer.Start();
                Field<Button>(form, "btnOK").PerformClick();
                timer.Stop();
                // With nothing ticked, OK shows the warning titled "提示" and never calls the
                // handler.
                Assert.Equal("提示", warning);
                Assert.False(called);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void TreeHelpersListDepthFirstAndFilterByLevel()
        {
            var tree = new TreeView();
            var a = tree.Nodes.Add("a");
            a.Nodes.Add("b").Nodes.Add("c");
            tree.Nodes.Add("d");
            // Depth-first pre-order: a, then its child b and grandchild c, then the sibling d.
            Assert.Equal("a b c d", Texts(tree.GetAllNodes()));
            // Level 1 holds only the direct children of the root nodes.
            Assert.Equal("b", Texts(tree.GetLevelNodes(1)));
            // Passing false leaves a itself out, so only its descendants b and c are listed.
            Assert.Equal("b c", Texts(a.GetAllNodes(false)));
            // A negative level yields an empty sequence rather than an error.
            Assert.Empty(tree.GetLevelNodes(-1));
        }

        [Fact]
        public void XlsHelpersStyleCopyTheStyleUpAndReadCells()
        {
            var book = new HSSFWorkbook();
            var sheet = book.CreateSheet("BOM");
            var style = book.GetDefaultCellStyle();
            Assert.Equal(HorizontalAlignment.Center, style.Alignment);
            Assert.Equal(new[] { BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin },
                new[] { style.BorderTop, style.BorderBottom, style.BorderLeft, style.BorderRight });

            // CreateMdCell takes the style of the cell directly above in the same column: (1,1)
            // gets top's style, while (1,2) has nothing above and gets another index.
            var top = sheet.CreateRow(0).CreateMdCell(1);
            top.CellStyle = style;
            var below = sheet.CreateRow(1).CreateMdCell(1);
            var nothingAbove = sheet.GetRow(1).CreateMdCell(2);
            Assert.Equal(style.Index, below.CellStyle.Index);
            Assert.NotEqual(style.Index, nothingAbove.CellStyle.Index);

            // GetInt parses the text "12" and truncates 2.9 to 2, while GetString of a number
            // formats it in the current culture, hence 2.9.ToString().
            top.SetCellValue("12");
            below.SetCellValue(2.9);
            Assert.Equal(12, top.GetInt());
            Assert.Equal("12", top.GetString());
            Assert.Equal(2, below.GetInt());
            Assert.Equal(2.9.ToString(), below.GetString());
            // Column letters count from 1: A is 1, and AA is 1*26+1=27.
            Assert.Equal(1, Extensions.StringToNumber("A"));
            Assert.Equal(27, Extensions.StringToNumber("AA"));
        }

        [Fact]
        public void CellReadersGiveNullForNoValueAndZeroForText()
        {
            var row = new HSSFWorkbook().CreateSheet("s").CreateRow(0);
            var blank = row.CreateCell(0);
            var text = row.CreateCell(1);
            text.SetCellValue("x");
            // The readers accept a null cell as the receiver and return null, as they do for a
            // blank cell; text that is not a number gives 0 from GetInt.
            Assert.Null(((ICell)null).GetInt());
            Assert.Null(((ICell)null).GetString());
            Assert.Null(blank.GetInt());
            Assert.Null(blank.GetString());
            Assert.Equal(0, text.GetInt());
            Assert.Null(((object)null).ToInt());
            Assert.Equal(7, "7".ToInt());
        }

        [Fact]
        public void GetImageDrawsTheKeyOnceBesideTheProgram()
        {
            // GetImage draws into an "icon" folder beside the assembly; both files are deleted
            // first so the test sees fresh drawings.
            string folder = Path.Combine(Path.GetDirectoryName(typeof(ReShotForm).Assembly.Location), "icon");
            string shortPath = Path.Combine(folder, "Q1.png"), longPath = Path.Combine(folder, "WWWWWWWW.png");
            File.Delete(shortPath);
            File.Delete(longPath);
            try
            {
                // The short key "Q1" is drawn on a 32 by 32 picture whose corner pixel is white.
                Assert.Equal(shortPath, Extensions.GetImage("Q1"));
                using (var image = new Bitmap(shortPath))
                {
                    Assert.Equal(new Size(32, 32), image.Size);
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(0, 0).ToArgb());
                }
                // A longer key needs a wider picture, which stays square.
                using (var image = new Bitmap(Extensions.GetImage("WWWWWWWW")))
                {
                    Assert.True(image.Width > 32);
                    Assert.Equal(image.Width, image.Height);
                }

                // An existing file is not redrawn: after its content is replaced with text, the
                // same path comes back and the text is unchanged.
                File.WriteAllText(shortPath, "kept");
                Assert.Equal(shortPath, Extensions.GetImage("Q1"));
                Assert.Equal("kept", File.ReadAllText(shortPath));
            }
            finally
            {
                // The folder outlives the test run, so the files are removed even when an
                // assertion fails.
                File.Delete(shortPath);
                File.Delete(longPath);
            }
        }
    }
}
