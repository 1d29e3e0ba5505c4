/*
 * These tests cover the WormGear plugin and its frmExpert_Worm dialog. They check the plugin's
 * name, GUID and modal run, and the results computed from default and changed inputs. They also
 * check the choices given by the standard tables, the report file, the checks that reset bad
 * input, the pictures loaded per tab and the help button. Open shows each form so that its load
 * code fills the defaults before any value is read. The expected centre distances fit a = (d1 +
 * m·z2)/2, with d1 22.4 and m 2.5.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interop.Office.Core;
using Xunit;

namespace WormGearAndWormDesign.Tests
{
    public class WormGearTests
    {
        /// <summary>The design dialog, loaded as when it is shown.</summary>
        static frmExpert_Worm Open()
        {
            // Show raises Load, which fills the inputs and computes the first results.
            var f = new frmExpert_Worm();
            f.Show();
            return f;
        }

        [Fact]
        public void PluginListsItselfAndRunsTheDialogModally()
        {
            var plugin = new WormGear();
            Assert.Equal("蜗轮蜗杆", plugin.Name);
            Assert.Equal("0214", plugin.GUID);
            Assert.NotNull(plugin.Icon);
            bool shown = false;
            // Run shows the dialog modally; the close callback records the dialog and closes it,
            // so Run returns and UnLoad runs.
            Ui.Answer(() => { plugin.Load(); plugin.Run(); plugin.UnLoad(); }, close: f => shown = f is frmExpert_Worm);
            Assert.True(shown);
        }

        [Fact]
        public void CalculationFollowsTheInputs()
        {
            using (var f = Open())
            {
                // With z2 27, (22.4 + 2.5·27)/2 = 44.95.
                Assert.Equal("44.95", Ui.Text(f, "txta"));
                Assert.Equal("6.37", Ui.Text(f, "txtGama"));
                Assert.Equal("26.63//4", Ui.Text(f, "txtSw"));
                Assert.Equal("27.4", Ui.Text(f, "txtDa"));
                Assert.Equal("9.55", Ui.Text(f, "txtMk1"));
                Ui.Field<Control>(f, "numZ2").Text = "40";
                // Ratio 40 from z2 40 means the default start count is 1.
                Assert.Equal("40", Ui.Text(f, "txti"));
                // (22.4 + 2.5·40)/2 = 61.2.
                Assert.Equal("61.2", Ui.Text(f, "txta"));
                Ui.Field<Control>(f, "cmbHa").Text = "0.8";
                // The addendum change takes effect only through the calculate button: da goes from
                // 22.4 + 2·1·2.5 = 27.4 to 22.4 + 2·0.8·2.5 = 26.4.
                Ui.Click(f, "toolCalculate_Click");
                Assert.Equal("26.4", Ui.Text(f, "txtDa"));
                Assert.Equal("0.8", Ui.Text(f, "txtE"));
            }
        }

        [Fact]
        public void StandardTablesGiveStartsBacklashAndTheOffStandardPrompt()
        {
            using (var f = Open())
            {
                var z1 = Ui.Field<ComboBox>(f, "numZ1");
                // The start counts offered depend on the module; module 3 adds 6.
                Assert.Equal(new[] { "1", "2", "4" }, z1.Items.Cast<string>());
                Assert.Equal("0.025", Ui.Text(f, "txtJ_jnmin"));
                // Backlash type c raises the minimum normal backlash from 0.025 to 0.062.
                Ui.Field<Control>(f, "cmbJmin").Text = "c";
                Assert.Equal("0.062", Ui.Text(f, "txtJ_jnmin"));
                Ui.Field<Control>(f, "cmbM").Text = "3";
                Assert.Equal(new[] { "1", "2", "4", "6" }, z1.Items.Cast<string>());
                object before = AllData.iSwApp.ActiveDoc;
                // The prompt for a combination outside the standard is answered with Cancel, and
                // the unchanged active document shows that no part was built.
                var asked = Ui.Answer(() => Ui.Click(f, "btnOK1_Click"), DialogResult.Cancel);
                Assert.Contains("不在", Assert.Single(asked));
                Assert.Same(before, AllData.iSwApp.ActiveDoc);
            }
        }

        [Fact]
        public void ReportFileHoldsTheDesign()
        {
            // The old report is deleted first, so the read proves that the click wrote a new one.
            string report = Path.Combine(AllData.StartUpPath, "gear", "report.txt");
            File.Delete(report);
            using (var f = Open())
                Ui.Answer(() => Ui.Click(f, "toolReport_Click"));
            string text = File.ReadAllText(report);
            Assert.Contains("传动中心距a :         44.95", text);
            Assert.Contains("公差组Ⅲ：", text);
            // The newline after the span count rules out a longer number that begins with 4.
            Assert.Contains("跨齿数K2:  4" + Environment.NewLine, text);
        }

        [Fact]
        public void InputChecksResetBadValues()
        {
            using (var f = Open())
            {
                var x2 = Ui.Field<Control>(f, "txtX2");
                x2.Text = "1.5";
                // A shift coefficient outside -1 to 1 gives one message and is reset to 0.
                Assert.Contains("-1~1", Assert.Single(Ui.Answer(() => Ui.Click(f, "txtX2_Leave"))));
                Assert.Equal("0", x2.Text);
                var d1 = Ui.Field<ComboBox>(f, "cmbd1");
                // Making the box editable lets a diameter that is not in its list be typed.
                d1.DropDownStyle = ComboBoxStyle.DropDown;
                d1.Text = "16";
                Assert.Contains("不匹配", Assert.Single(Ui.Answer(() => Ui.Click(f, "cmbd1_Leave"))));
                Assert.Equal("22.4", d1.Text);
                var key = new KeyPressEventArgs('x');
                // A letter typed into the module box is marked Handled, so it never reaches the
                // text.
                Ui.Call(f, "cmbM_KeyPress", null, key);
                Assert.True(key.Handled);
                // A refused typed value: the model takes the value the box is reset to.
                d1.Text = "30";
                Assert.Single(Ui.Answer(() => d1.Text = "30.."));
                var z2 = Ui.Field<ComboBox>(f, "numZ2");
                z2.DropDownStyle = ComboBoxStyle.DropDown;
                z2.Text = "28";
                // The tooth count 600 is refused with a message mentioning 4000.
                Assert.Contains("4000", Assert.Single(Ui.Answer(() => z2.Text = "600")));
                Assert.Empty(Ui.Answer(() => Ui.Click(f, "toolCalculate_Click")));
                Assert.Equal("28", Ui.Text(f, "txti"));
                // 46.2 = (22.4 + 2.5·28)/2 fits a model that holds d1 22.4 and z2 28, not the
                // refused 30.. or 600.
                Assert.Equal("46.2", Ui.Text(f, "txta"));
            }
        }

        [Fact]
        public void TabPicturesLoadOnFirstShow()
        {
            using (var f = Open())
            {
                var tabs = Ui.Field<TabControl>(f, "tabGear");
                // Each tab is selected in turn, since the pictures are loaded only when a tab is
                // first shown.
                foreach (int i in new[] { 3, 4, 5 })
                    tabs.SelectedIndex = i;
                foreach (string box in new[] { "GearWorm_31", "GearWorm_41", "GearWorm_42", "GearWorm_43", "GearWorm_51", "GearWorm_52" })
                    Assert.NotNull(Ui.Field<PictureBox>(f, box).Image);
            }
        }

        [Fact]
        public void HelpOpensTheVideoOrSaysWhy()
        {
            using (var f = Open())
            {
                // Process.Start(url) fails on this Mono: the click says why, once.
                var said = Ui.Answer(() => Ui.Click(f, "btnHelp_Click"));
                // Exactly one message appears, and it begins with 错误：.
                Assert.StartsWith("错误：", Assert.Single(said));
            }
        }
    }
}
