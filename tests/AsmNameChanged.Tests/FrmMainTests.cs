/*
 * Tests that drive FrmMain entirely through reflection. Each test builds a temp folder of JSON
 * assembly, part and drawing files, reads the top assembly through the private ReadAssemblyData,
 * sets private controls and fires buttons by invoking Control.OnClick. It then pumps the message
 * loop until the hint label lblHit gets text. Assertions check the renamed files on disk, the
 * paths rewritten inside parent assemblies and drawings, and the tree cells. Modal dialogs are
 * answered by a WinForms timer that finds the open dialog while the click that opened it is still
 * blocked.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AsmNameChanged;
using AsmNameChanged.Dialog;
using CommonTools;
using PresentationControls;
using Xunit;

namespace AsmNameChanged.Tests
{
    /// <summary>
    /// The jobs of FrmMain on stand-in documents: top.SLDASM holds sub.SLDASM and A-101.SLDPRT,
    /// sub.SLDASM holds B-202.SLDPRT; drawings dwg/A-101.SLDDRW and B-202.SLDDRW. The licence check
    /// refuses on Load, so the jobs run on a form whose handle exists but which is never shown.
    /// </summary>
    public sealed class FrmMainTests : IDisposable
    {
        /// <summary>
        /// Cell indices of a tree Node: old name, picture, new name and the result column REMAK.
        /// </summary>
        private const int OLDNAME = 0, PICTURE = 1, NEWNAME = 2, REMAK = 3;
        /// <summary>
        /// Covers private fields (the designer controls) and protected members such as
        /// Control.OnClick, which NonPublic also reaches.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// xUnit makes a new class instance per test, so every test gets its own fresh folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "asmname-" + Guid.NewGuid().ToString("N"));
        private FrmMain _form;

        public FrmMainTests()
        {
            // A-101's drawing lives in the dwg subfolder and B-202's beside the models, so the
            // tests cover drawings found in both places.
            Directory.CreateDirectory(P("dwg"));
            Write("top.SLDASM", Asm("sub.SLDASM", "A-101.SLDPRT"));
            Write("sub.SLDASM", Asm("B-202.SLDPRT"));
            // A-101 has two document properties, 代号 and 备注 (whose value is a single space), plus
            // configuration 默认 with 材料 = Q235; the property test expects only 代号 to be listed for
            // the document.
            Write("A-101.SLDPRT", "{\"properties\":[{\"name\":\"代号\",\"type\":30,\"value\":\"GB01\"},{\"name\":\"备注\",\"type\":30,\"value\":\" \"}],"
                + "\"configurations\":[{\"name\":\"默认\",\"properties\":[{\"name\":\"材料\",\"type\":30,\"value\":\"Q235\"}]}]}");
            Write("B-202.SLDPRT", "{}");
            Write("dwg/A-101.SLDDRW", Drw("A-101.SLDPRT"));
            Write("B-202.SLDDRW", Drw("B-202.SLDPRT"));
        }

        /// <summary>
        /// Runs after each test: the form is disposed first, then the whole temp tree is removed
        /// recursively.
        /// </summary>
        public void Dispose()
        {
            if (_form != null) _form.Dispose();
            Directory.Delete(_dir, true);
        }

        private string P(string name) { return Path.Combine(_dir, name); }
        private string Text(string name) { return File.ReadAllText(P(name)); }
        private void Write(string name, string json) { File.WriteAllText(P(name), json); }
        private string Asm(params string[] children)
        {
            // Asm("B-202.SLDPRT") gives
            // {"components":[{"name":"B-202.SLDPRT-1","path":"<dir>/B-202.SLDPRT"}]}; paths are
            // absolute, so a rename can be checked with Contains(P(newName)).
            return "{\"components\":[" + string.Join(",", children.Select(c => "{\"name\":\"" + c + "-1\",\"path\":\"" + P(c) + "\"}")) + "]}";
        }
        private string Drw(string model)
        {
            // One sheet with one view whose document is the model's absolute path, which is what
            // the drawing assertions look for.
            return "{\"sheets\":[{\"name\":\"图纸1\",\"views\":[{\"name\":\"视图1\",\"document\":\"" + P(model) + "\"}]}]}";
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field fails with a
        /// NullReferenceException, and a wrong T fails the cast.
        /// </summary>
        private T Ctl<T>(string field) { return (T)typeof(FrmMain).GetField(field, Private).GetValue(_form); }
        private TreeListView Tree { get { return Ctl<TreeListView>("tvAsmTree"); } }
        private string Hit { get { return Ctl<Label>("lblHit").Text; } set { Ctl<Label>("lblHit").Text = value; } }
        /// <summary>
        /// Invokes a non-public On* method declared on type with one argument, raising the event as
        /// real input would, without the form being shown.
        /// </summary>
        private static void Raise(object target, Type type, string method, object args)
        {
            type.GetMethod(method, Private).Invoke(target, new[] { args });
        }
        private void Click(string button) { Raise(Ctl<Control>(button), typeof(Control), "OnClick", EventArgs.Empty); }

        /// <summary>
        /// Application.DoEvents lets messages queued to this thread run while waiting; the
        /// assertion fails the test after 10 seconds instead of hanging.
        /// </summary>
        private static void Pump(Func<bool> until)
        {
            var sw = Stopwatch.StartNew();
            while (!until())
            {
                Assert.True(sw.ElapsedMilliseconds < 10000, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>A new form with its handle (no Load) and the assembly read as btnBrowser_Click's thread does.</summary>
        private void Open()
        {
            _form = new FrmMain();
            // Reading Handle creates the window without showing it, so Load and its licence check
            // never run.
            Assert.NotEqual(IntPtr.Zero, _form.Handle);
            typeof(FrmMain).GetMethod("ReadAssemblyData", Private).Invoke(_form, new object[] { P("top.SLDASM") });
            Pump(() => Tree.Nodes.Count > 0);
        }

        /// <summary>Runs a rename button and waits for its result in the hint label.</summary>
        private string Apply(string button)
        {
            // Clearing first makes the wait end only on this run's message; a leftover 修改成功 would
            // otherwise end it at once.
            Hit = "";
            Click(button);
            Pump(() => Hit != "");
            return Hit;
        }

        /// <summary>Acts on the modal dialog T that start opens.</summary>
        private static void WithDialog<T>(Action<T> act, Action start) where T : Form
        {
            // The click usually blocks in the dialog's modal loop, which still dispatches this
            // timer's ticks, so act runs on the open dialog; if act never closes it, start does
            // not return.
            bool done = false;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault();
                // done keeps act to a single run if another tick arrives while act is still
                // running.
                if (dlg == null || done) return;
                done = true;
                timer.Stop();
                act(dlg);
            };
            timer.Start();
            start();
            // If the dialog never appeared, done stays false and the assertion below names the
            // dialog type.
            timer.Dispose();
            Assert.True(done, typeof(T).Name + " was not shown");
        }

        /// <summary>
        /// Depth-first search in which each node is checked before its children; it returns the
        /// first node whose old name matches, or null.
        /// </summary>
        private Node Find(string oldName)
        {
            Func<NodeCollection, Node> find = null;
            find = nodes => nodes.Select(n => (string)n[OLDNAME] == oldName ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
            return find(Tree.Nodes);
        }

        [Fact]
        public void Start_ClosesAtTheLicenceCheck()
        {
            // Show runs Load, where the licence check refuses; the test waits for the form to be
            // hidden or disposed and expects the tree to still have no image list.
            _form = new FrmMain();
            _form.Show();
            Pump(() => _form.IsDisposed || !_form.Visible);
            Assert.Null(Ctl<TreeListView>("tvAsmTree").Images);
        }

        [Fact]
        public void OpenAssembly_FillsTreeParentsFirstWithDrawingsAndNameLists()
        {
            Open();
            Node top = Tree.Nodes[0];
            Assert.Equal("top", top[OLDNAME]);
            // Children keep assembly order: sub before A-101, with B-202 under sub.
            Assert.Equal(new[] { "sub", "A-101" }, top.Nodes.Select(n => (string)n[OLDNAME]));
            Assert.Equal("B-202", top.Nodes[0].Nodes[0][OLDNAME]);
            Assert.IsAssignableFrom<Image>(Find("A-101")[PICTURE]);
            Assert.IsAssignableFrom<Image>(Find("B-202")[PICTURE]);
            // An assembly without a drawing gets an empty string in the picture cell, while parts
            // with drawings get an Image.
            Assert.Equal("", Find("sub")[PICTURE]);
            // The old-name list follows the tree depth-first, so B-202 comes before A-101.
            Assert.Equal(new[] { "top", "sub", "B-202", "A-101" }, Ctl<ComboBox>("cbOldRep").Items.Cast<string>());
        }

        [Fact]
        public void Refresh_RebuildsTheTree()
        {
            Open();
            // Emptying the tree first shows that Refresh rebuilds it; Hit is read right after the
            // click with no pumping, so the refresh is expected to finish inside the click.
            Tree.Nodes.Clear();
            Click("btnRefresh");
            Assert.Equal("刷新成功", Hit);
            Assert.Equal(2, Tree.Nodes[0].Nodes.Count);
        }

        [Fact]
        public void EditCell_RenamesThePartAtOnce()
        {
            Open();
            // Rows: top, sub, B-202, A-101; the 新名称 column starts at x = 235 + 50.
            Raise(Tree, typeof(Control), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 300, 20 * 3 + 5, 0));
            TextBox editor = Tree.Controls.OfType<TextBox>().Single();
            Assert.Equal("B-202", editor.Text);
            editor.Text = "B-300";
            Hit = "";
            // Enter commits the inline edit; the rename then reports through the hint label, so
            // the test pumps until Hit changes.
            Raise(editor, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Pump(() => Hit != "");
            Assert.Equal("修改成功", Hit);
            Assert.True(File.Exists(P("B-300.SLDPRT")));
            // The parent assembly sub.SLDASM must now reference the new part path.
            Assert.Contains(P("B-300.SLDPRT"), Text("sub.SLDASM"));
        }

        [Fact]
        public void Replace_MovesFilesAndReReferencesParentsAndDrawings()
        {
            Open();
            // Replacing "-" with "_" turns A-101 into A_101 and B-202 into B_202; top and sub
            // contain no "-" and keep their names.
            Ctl<ComboBox>("cbOldRep").Text = "-";
            Ctl<TextBox>("txtNewRep").Text = "_";
            Assert.Equal("修改成功", Apply("btnRepModify"));
            Assert.False(File.Exists(P("A-101.SLDPRT")));
            Assert.True(File.Exists(P("A_101.SLDPRT")));
            Assert.Contains(P("A_101.SLDPRT"), Text("top.SLDASM"));
            Assert.Contains(P("B_202.SLDPRT"), Text("sub.SLDASM"));
            // Drawings are renamed along with their models, and their view paths are rewritten to
            // the new model path.
            Assert.Contains(P("A_101.SLDPRT"), Text("dwg/A_101.SLDDRW"));
            Assert.Contains(P("B_202.SLDPRT"), Text("B_202.SLDDRW"));
            Assert.False(File.Exists(P("dwg/A-101.SLDDRW")));
            Assert.Equal("修改成功", Find("A_101")[REMAK]);
        }

        [Fact]
        public void DrawingsOptionOff_KeepsTheDrawingNameButItsReference()
        {
            Open();
            // With chkPic off the drawing file keeps the name A-101.SLDDRW, but its view must
            // still point at A-900.SLDPRT.
            Ctl<CheckBox>("chkPic").Checked = false;
            Ctl<ComboBox>("cbOldRep").Text = "A-101";
            Ctl<TextBox>("txtNewRep").Text = "A-900";
            Assert.Equal("修改成功", Apply("btnRepModify"));
            Assert.True(File.Exists(P("A-900.SLDPRT")));
            Assert.Contains(P("A-900.SLDPRT"), Text("dwg/A-101.SLDDRW"));
            Assert.False(File.Exists(P("dwg/A-900.SLDDRW")));
        }

        [Fact]
        public void FailedMove_IsReportedAndLeavesReferencesAlone()
        {
            // A-101 is shared with sub.SLDASM, which stores it with a Windows path.
            Write("sub.SLDASM", "{\"components\":[{\"name\":\"A-101-2\",\"path\":\"D:\\\\old\\\\A-101.SLDPRT\"}]}");
            Open();
            Assert.Equal("A-101", Find("sub").Nodes[0][OLDNAME]);
            // An existing A-900.SLDPRT blocks the move, so the test expects every reference to
            // stay as it was.
            Write("A-900.SLDPRT", "{}");
            Ctl<ComboBox>("cbOldRep").Text = "A-101";
            Ctl<TextBox>("txtNewRep").Text = "A-900";
            Assert.Contains("零件名称修改失败", Apply("btnRepModify"));
            Assert.True(File.Exists(P("A-101.SLDPRT")));
            Assert.Contains(P("A-101.SLDPRT"), Text("top.SLDASM"));
            Assert.Contains("D:\\\\old\\\\A-101.SLDPRT", Text("sub.SLDASM"));
            Assert.Contains(P("A-101.SLDPRT"), Text("dwg/A-101.SLDDRW"));
            Assert.Equal("零件名称修改失败", Find("A-101")[REMAK]);
        }

        [Fact]
        public void FailedDrawingMove_IsReportedAndKeepsTheDrawing()
        {
            Open();
            // The part rename succeeds, but an existing dwg/A-900.SLDDRW blocks the drawing move:
            // the drawing keeps its old name with an updated reference, and the blocking file
            // keeps its contents "{}".
            Write("dwg/A-900.SLDDRW", "{}");
            Ctl<ComboBox>("cbOldRep").Text = "A-101";
            Ctl<TextBox>("txtNewRep").Text = "A-900";
            Assert.Contains("图纸名称修改失败", Apply("btnRepModify"));
            Assert.True(File.Exists(P("A-900.SLDPRT")));
            Assert.Contains(P("A-900.SLDPRT"), Text("dwg/A-101.SLDDRW"));
            Assert.Equal("{}", Text("dwg/A-900.SLDDRW"));
        }

        [Fact]
        public void Affix_CancelledPreviewLeavesNamesThenModifyRenamesAll()
        {
            Open();
            Ctl<TextBox>("txtPrefix").Text = "X_";
            // Cancelling the preview must leave the new-name cells unchanged, which the refreshed
            // tree then shows.
            WithDialog<FrmPreview>(d => d.DialogResult = DialogResult.Cancel, () => Click("btnAffixPreview"));
            Click("btnRefresh");
            Assert.Equal("A-101", Find("A-101")[NEWNAME]);
            Assert.Equal("修改成功", Apply("btnAffixModify"));
            foreach (string name in new[] { "X_top.SLDASM", "X_sub.SLDASM", "X_A-101.SLDPRT", "X_B-202.SLDPRT" })
                Assert.True(File.Exists(P(name)), name);
            // The assemblies are renamed too, and X_top must reference the renamed X_sub.
            Assert.Contains(P("X_sub.SLDASM"), Text("X_top.SLDASM"));
        }

        [Fact]
        public void Preview_AppliesOnlyTheTickedRows()
        {
            Open();
            Ctl<ComboBox>("cbOldRep").Text = "-";
            Ctl<TextBox>("txtNewRep").Text = "_";
            WithDialog<FrmPreview>(d =>
            {
                ListView lv = d.Controls.OfType<ListView>().Single();
                // Preview rows are found by their old name; unticking B-202 and accepting must
                // rename only A-101.
                lv.Items.Cast<ListViewItem>().Single(i => i.Text == "B-202").Checked = false;
                d.AcceptButton.PerformClick();
            }, () => Click("btnRepPreview"));
            Pump(() => Hit != "");
            Assert.True(File.Exists(P("A_101.SLDPRT")));
            Assert.True(File.Exists(P("B-202.SLDPRT")));
        }

        [Fact]
        public void RemoveChars_AfterTheMarker()
        {
            Open();
            // Removes one character after the marker "-" (rbNext): A-101 becomes A-01 and B-202
            // becomes B-02.
            Ctl<TextBox>("txtSplit").Text = "-";
            Ctl<NumericUpDown>("nudPartRep").Value = 1;
            Ctl<RadioButton>("rbNext").Checked = true;
            Assert.Equal("修改成功", Apply("btnPartModify"));
            Assert.True(File.Exists(P("A-01.SLDPRT")));
            Assert.True(File.Exists(P("B-02.SLDPRT")));
        }

        [Fact]
        public void Numbering_InsertsStartPlusStepInTreeOrder()
        {
            Open();
            // With start 1 and step 5, numbers follow the tree order: B-202 comes first and gets 1
            // (B-N1202), then A-101 gets 1 + 5 = 6 (A-N6101).
            Ctl<ComboBox>("cbIncr").Text = "-{N}";
            Ctl<NumericUpDown>("nudStart").Value = 1;
            Ctl<NumericUpDown>("nudIncr").Value = 5;
            Assert.Equal("修改成功", Apply("btnIncrModify"));
            Assert.True(File.Exists(P("B-N1202.SLDPRT")));
            Assert.True(File.Exists(P("A-N6101.SLDPRT")));
        }

        [Fact]
        public void Properties_DocumentAndConfigurationNamesThenValueAtBrace()
        {
            Open();
            var cbProp = Ctl<ComboBox>("cbProp");
            var chk = Ctl<CheckBoxComboBox>("chkcbProp");
            // Selecting a document loads its properties in the background, so the test waits for
            // 属性加载完毕 before reading the list.
            cbProp.SelectedIndex = cbProp.Items.IndexOf("A-101");
            Pump(() => Hit == "属性加载完毕");
            Assert.Equal(new[] { "代号" }, chk.Items.Cast<string>());
            // Switching to configuration properties reloads the list; the wait also requires 材料 to
            // appear, so the old list is not read by mistake.
            Ctl<RadioButton>("rbConfigure").Checked = true;
            Pump(() => Hit == "属性加载完毕" && chk.Items.Count > 0 && (string)chk.Items[0] == "材料");
            Assert.Equal(1, chk.Items.Count);
            chk.CheckBoxItems[0].Checked = true;
            // {0} takes the value of the first ticked property, so A-{0}101 with 材料 = Q235 gives
            // A-Q235101.
            cbProp.Text = "A-{0}101";
            Assert.Equal("修改成功", Apply("btnPropModify"));
            Assert.True(File.Exists(P("A-Q235101.SLDPRT")));
        }

        [Fact]
        public void Log_WrittenOnlyWhenChecked()
        {
            Open();
            // Pointing _exePath at the temp folder makes any log file land where the test can look
            // for it and where Dispose will delete it.
            typeof(FrmMain).GetField("_exePath", Private).SetValue(_form, _dir);
            Ctl<ComboBox>("cbOldRep").Text = "A-101";
            Ctl<TextBox>("txtNewRep").Text = "A-1";
            Assert.Equal("修改成功", Apply("btnRepModify"));
            Assert.False(File.Exists(P("AsmNameChanged.log")));
            Ctl<CheckBox>("chkLog").Checked = true;
            Ctl<ComboBox>("cbOldRep").Text = "B-202";
            Ctl<TextBox>("txtNewRep").Text = "B-2";
            Assert.Equal("修改成功", Apply("btnRepModify"));
            Assert.Contains("修改成功", Text("AsmNameChanged.log"));
        }

        [Fact]
        public void Help_ShowsTheHelpDialog()
        {
            // Only the handle is needed here; Modal is read inside act because it is true only
            // while ShowDialog is running.
            _form = new FrmMain();
            Assert.NotEqual(IntPtr.Zero, _form.Handle);
            bool modal = false;
            WithDialog<FrmHelp>(d => { modal = d.Modal; d.Close(); }, () => Click("btnHelp"));
            Assert.True(modal);
        }
    }
}
