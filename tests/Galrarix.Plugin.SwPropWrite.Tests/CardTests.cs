/*
 * UI tests of the property card form (Main), driven through Harness. Each test opens a fresh card,
 * optionally writing config files first. It reads the requests the card sends to the add-in pipe
 * with Request, answers them with Reply, and then checks the rows, menus, dialogs and saved
 * settings. Parallel runs are switched off for the assembly because every test shares one UI
 * thread, the same pipe names, the same config folder and the static Common.GlobalModelInfo. Most
 * tests take the card's opening read request first, so that the next Request returns the request
 * caused by the test's own action.
 */
using Galrarix.Plugin.SwPropWrite.Core;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Galrarix.Plugin.SwPropWrite.Tests.Harness;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galrarix.Plugin.SwPropWrite.Tests
{
    public class CardTests
    {
        [Fact]
        public void OpenCard_RowsFromSavedList_ThenModelValuesAndRecommendedValues()
        {
            var card = Open(dir =>
            {
                File.WriteAllText(Path.Combine(dir, "checkconfig.json"), "{\"IsLoadRecommandNoExistProp\":true}");
                File.WriteAllText(Path.Combine(dir, "lastvalue.json"), "[{\"Name\":\"绘制者\",\"Value\":\"张三\"},{\"Name\":\"代号\",\"Value\":\"A09\"}]");
            });
            var req = Request();
            // On opening, the card sends a background read (MsgType 1, IsLoadNow false) before the
            // user has done anything.
            Assert.Equal(1, (int)req["MsgType"]);
            Assert.False((bool)req["IsLoadNow"]);
            Assert.False((bool)req["IsAsmsSelect"]);
            // No property-list file is written, so these ten rows are the card's default list in
            // its own order; the two saved names from lastvalue.json only fill values.
            Assert.Equal(new[] { "代号", "名称", "物料编码", "材料", "版本", "数量", "类别", "设计日期", "绘制者", "备注" }, RowNames(card));
            Assert.Equal("A10", RowValue(card, "代号"));

            // The reply carries only 代号, so the other rows keep their saved or recommended values,
            // and the model's A01 replaces the row's A10.
            Reply(ModelReply(false, false, Prop("代号", "A01", true)));
            // The reply is handled on the card's side after the pipe write returns, so the test
            // waits. 名称 becomes "轴", which is ModelName without its extension.
            Helpers.WaitFor(() => RowValue(card, "名称") == "轴");
            Assert.Equal("A01", RowValue(card, "代号"));
            Assert.Equal("张三", RowValue(card, "绘制者"));
            Assert.Equal("轴.SLDPRT 的属性", Ui(() => card.Text));
            // The reply's BLCC array 100, 50, 20 is stored joined with × as "100×50×20".
            Assert.Equal("100×50×20", Common.GlobalModelInfo.BLCC);
            Assert.Equal("A01", Common.GlobalModelInfo.Props[0].ResolveValue);
            Close(card);
        }

        [Fact]
        public void ReadModelPropsNow_RowsAreTheModelsProperties()
        {
            var card = Open();
            // Takes the opening read so that the next Request is the one caused by the menu click.
            Request();
            Click(card, "menu_readHasAllProp");
            var req = Request();
            Assert.True((bool)req["IsLoadNow"]);
            // With IsLoadNow true, the rows are replaced by exactly the reply's properties, in
            // reply order, and asmsSelect true makes the assembly-select menu visible.
            Reply(ModelReply(true, true, Prop("材料", "45", false), Prop("代号", "A01", true)));
            Helpers.WaitFor(() => RowNames(card).Length == 2);
            Assert.Equal(new[] { "材料", "代号" }, RowNames(card));
            Assert.Equal("45", RowValue(card, "材料"));
            Assert.True(Ui(() => Field<ToolStripItem>(card, "menuAsmSelect").Visible));
            Close(card);
        }

        [Fact]
        public void WriteProps_SendsRowsAndKeepsLastValues()
        {
            var card = Open();
            Request();
            SetRowValue(card, "代号", "A02");
            Click(card, "menuWriteProp");
            var req = Request();
            Assert.Equal(0, (int)req["MsgType"]);
            // Name-rule saving is off, so the write request carries an empty SavePath.
            Assert.Equal("", (string)req["SavePath"]);
            var prop = req["Prop"].First(p => (string)p["Name"] == "代号");
            Assert.Equal("A02", (string)prop["Value"]);
            Assert.False((bool)prop["IsWriteCustom"]);
            // The edited values are saved to the last-value file when the write is sent, before
            // any reply arrives.
            Helpers.WaitFor(() => File.Exists(LastValue.LastValuePath));
            Assert.Contains(LastValue.GetLastValues(), v => v.Name == "代号" && v.Value == "A02");

            // A successful write shows the card's own text rather than the reply's Data, and then
            // the card asks for a fresh read (MsgType 1).
            Reply(new { MsgType = 0, State = true, Data = "写入属性成功" });
            Assert.Equal("属性写入成功", Dialog("写属性"));
            Assert.Equal(1, (int)Request()["MsgType"]);
            Close(card);
        }

        [Fact]
        public void WriteProps_SaveAsByNameRule()
        {
            var card = Open(dir =>
            {
                File.WriteAllText(Path.Combine(dir, "checkconfig.json"), "{\"IsUseNameRuleSave\":true}");
                // With 代号 A01 and the model file 轴.SLDPRT, the rule {代号}-{$文件名} yields
                // A01-轴.SLDPRT.
                File.WriteAllText(Path.Combine(dir, "namerule.json"), "{\"NameRule\":\"{代号}-{$文件名}\"}");
            });
            Request();
            Reply(ModelReply(false, false, Prop("代号", "A01", false)));
            Helpers.WaitFor(() => RowValue(card, "代号") == "A01");
            // The click is posted with BeginInvoke because the save dialog it opens is modal;
            // running it through Ui would block the UI thread and time out.
            Ui(() => Field<ToolStripItem>(card, "menuWriteProp").GetCurrentParent().BeginInvoke(new Action(() => Field<ToolStripItem>(card, "menuWriteProp").PerformClick())));
            // Saved into a folder of its own, so no file there asks to be overwritten.
            string folder = Path.Combine(Path.GetTempPath(), "swpropwrite-saveas-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Form dialog = null;
            Helpers.WaitFor(() => (dialog = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "属性卡-模型文件另存" && f.Visible))) != null);
            Ui(() =>
            {
                // The file dialog's controls sit on its private owner object, found by reflection.
                // The folder is put in front of the proposed name so the test chooses where the
                // file goes.
                var owner = dialog.GetType().GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dialog);
                ComboBox name = Field<ComboBox>(owner, "fileNameComboBox");
                name.Text = Path.Combine(folder, name.Text);
                Field<Button>(owner, "openSaveButton").PerformClick();
            });
            var req = Request();
            // The request's SavePath is the chosen folder plus the name built from the rule.
            Assert.Equal(Path.Combine(folder, "A01-轴.SLDPRT"), (string)req["SavePath"]);
            // A non-recursive delete succeeds only while the folder is still empty.
            Directory.Delete(folder);
            Close(card);
        }

        [Fact]
        public void ClearProps_AsksThenSendsClearAndShowsTheResult()
        {
            var card = Open();
            Request();
            // Posted for the same reason as the save dialog: the confirmation box is modal.
            Ui(() => card.BeginInvoke(new Action(() => Field<ToolStripItem>(card, "menu_clearModelProp").PerformClick())));
            // Only after the confirmation is answered Yes does the card send the clear request
            // (MsgType 2).
            Dialog("删除后不可恢复", DialogResult.Yes);
            Assert.Equal(2, (int)Request()["MsgType"]);
            Reply(new { MsgType = 2, State = true, Data = "清除属性成功" });
            Assert.Equal("清除属性成功", Dialog("清除属性"));
            Close(card);
        }

        [Fact]
        public void OptionToggles_AreSavedAndChecked()
        {
            var card = Open();
            Request();
            // Each click flips one option on from the fresh defaults and writes it to the check
            // config that Check reads back.
            foreach (var item in new[] { "menu_setMaterial", "menu_aferWriteClose", "menu_saveAsNameRule", "menu_noExistLoadRecommend", "menu_nullAsNoExist", "menu_readSlasmSelctedProp" })
                Click(card, item);
            var check = Check();
            Assert.True(check.IsSetMaterial && check.IsWritePropClose && check.IsUseNameRuleSave && check.IsLoadRecommandNoExistProp && check.IsSetNoExistNullVal && check.IsReadSldasmSelectedProp);
            // A switched-on option is marked by an image on its menu item.
            Assert.NotNull(Ui(() => Field<ToolStripItem>(card, "menu_nullAsNoExist").Image));
            // The material row offers the material list once 选择材料 is on.
            Assert.Contains("普通碳钢", Ui(() => Field<ComboBox>(Field<Panel>(card, "panelProp").Controls.Cast<ucPropInfo>().First(r => r.propInfoModel.Name == "材料"), "cmbValue").Items.Cast<string>().ToList()));
            // The two default-read options exclude each other: turning this one on clears the
            // image of the other.
            Click(card, "menu_defaultReadHasProp");
            Assert.True(Check().IsDefaultReadExistingProp);
            Assert.Null(Ui(() => Field<ToolStripItem>(card, "menu_defaultReadSetListProp").Image));
            JObject req = null;
            while (req == null || !(bool)req["IsLoadNow"]) req = Request();
            Assert.True((bool)req["IsAsmsSelect"]);
            Close(card);
        }

        [Fact]
        public void SettingsWindow_OpensOnceWithThePropertyList()
        {
            var card = Open();
            Request();
            // The second click does not open a second Setting window, as the single-window
            // assertion shows.
            Click(card, "menu_propListSet");
            Click(card, "menu_propListSet");
            var settings = Ui(() => Application.OpenForms.OfType<Setting>().ToList());
            Assert.Single(settings);
            var grid = Ui(() => Field<DataGridView>(settings[0], "gridProps"));
            Assert.Equal("代号", Ui(() => (string)grid.Rows[0].Cells[0].Value));
            Close(settings[0]);
            Close(card);
        }

        [Fact]
        public void RewardLabel_SendsRewardToolToTheAddin()
        {
            var card = Open();
            Request();
            // Label has no PerformClick, so the protected OnClick is invoked by reflection.
            Ui(() => typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Field<Label>(card, "LblDS"), new object[] { EventArgs.Empty }));
            // The reward message goes to the add-in without the PropWriteChannel prefix, so it is
            // received by its own prefix.
            Assert.Equal("RewardTool:0501", Receive("RewardTool:"));
            Close(card);
        }

        [Fact]
        public void WindowBounds_AreRestoredOnNextOpen()
        {
            var card = Open();
            Ui(() => card.Bounds = new System.Drawing.Rectangle(120, 90, 500, 600));
            Close(card);
            // The card is built directly, not through Open, because Open deletes the config
            // folder's files and the bounds saved on close would go with them.
            Common.GlobalModelInfo = new Model.ModelInfo();
            var again = Ui(() => { var m = new Main(); m.Show(); return m; });
            Assert.Equal(new System.Drawing.Rectangle(120, 90, 500, 600), Ui(() => again.Bounds));
            Close(again);
        }

        [Fact]
        public void MaterialLibraries_ImportedOnceWithEveryClassification()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(bin, "Plugin"));
            Directory.CreateDirectory(Path.Combine(bin, "materials"));
            // One library file with two classifications, A and B, each holding one material.
            File.WriteAllText(Path.Combine(bin, "materials", "lib.sldmat"), "<mstns:materials xmlns:mstns=\"http://x\"><classification name=\"A\"><material name=\"a1\"/></classification><classification name=\"B\"><material name=\"b1\"/></classification></mstns:materials>");
            try
            {
                var card = Open();
                // Two library roots exist besides this file, so three roots means the file was
                // imported, named after its file name without the extension.
                Helpers.WaitFor(() => (Material.GetMaterials()?.Count ?? 0) == 3);
                Close(card);
                var again = Ui(() => { var m = new Main(); m.Show(); return m; });
                // A second card gets time to import again; the count staying at three shows the
                // library is not added twice.
                System.Threading.Thread.Sleep(500);
                Close(again);
                var roots = Material.GetMaterials();
                Assert.Equal(3, roots.Count);
                var lib = roots[2];
                Assert.Equal("lib", lib.Name);
                Assert.Equal(new[] { "A", "B" }, lib.Childs.Select(c => c.Name));
                Assert.Equal("b1", lib.Childs[1].Childs.Single().Name);
            }
            finally
            {
                // The folders are removed even if an assertion fails, so later tests start without
                // them.
                Directory.Delete(Path.Combine(bin, "Plugin"), true);
                Directory.Delete(Path.Combine(bin, "materials"), true);
            }
        }

        [Fact]
        public void ReadPropFailure_ResetsTheCardOrReportsTheError()
        {
            var card = Open();
            Request();
            Reply(ModelReply(false, false, Prop("代号", "A01", true)));
            Helpers.WaitFor(() => RowValue(card, "代号") == "A01");
            // A failed answer to a background read resets the model and the rows.
            Reply(new { MsgType = 1, State = false, IsLoadNow = false, Data = "操作失败:请打开一个模型文件后再操作" });
            Helpers.WaitFor(() => RowValue(card, "代号") == "");
            Assert.Equal("属性卡", Ui(() => card.Text));
            // A failed answer to a read-now request is shown.
            Reply(new { MsgType = 1, State = false, IsLoadNow = true, Data = "操作失败:请打开一个模型文件后再操作" });
            // A failed read-now answer shows the reply's Data text in a dialog instead.
            Assert.Equal("操作失败:请打开一个模型文件后再操作", Dialog("获取属性"));
            Close(card);
        }
    }
}
