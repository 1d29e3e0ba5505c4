/*
 * These tests reach PluginHost.Program through reflection, because its Scan and RunPlugin methods
 * are static and non-public. The first test checks that scanning the test folder finds plugins
 * 0214 and 0215, and that running 0215 shows frmGear. The second drives the menus of frmGear,
 * which swap the page shown in panel1, and reads results through Result. Result finds a text box
 * only by where it sits relative to its label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galrarix.Plugin;
using Interop.Office.Core;
using Xunit;

namespace WormGearAndWormDesign.Tests
{
    public class GearShellTests
    {
        static string Result(Control page, string label)
        {
            // The label is matched by prefix, so a unit or colon after the name does not matter.
            var l = page.Controls.OfType<Label>().First(x => x.Text.StartsWith(label));
            // The result box must sit 3 px above the label's top and 192 px to the right of its
            // left edge; a layout change makes First throw.
            return page.Controls.OfType<TextBox>().First(t => t.Top == l.Top - 3 && t.Left == l.Left + 192).Text;
        }

        [Fact]
        public void HostListsBothPluginsAndRunsTheGearWindow()
        {
            Type host = Assembly.Load("PluginHost").GetType("PluginHost.Program");
            const BindingFlags S = BindingFlags.Static | BindingFlags.NonPublic;
            var plugins = (List<IPlugin>)host.GetMethod("Scan", S).Invoke(null, new object[] { AppDomain.CurrentDomain.BaseDirectory });
            Assert.Equal(new[] { "0214", "0215" }, plugins.Select(p => p.GUID).OrderBy(g => g));
            bool shown = false;
            // The close callback records whether the window is an frmGear and closes it, which
            // lets RunPlugin return.
            Ui.Answer(() => host.GetMethod("RunPlugin", S).Invoke(null, new object[] { plugins.Single(p => p.GUID == "0215") }), close: f => shown = f is frmGear);
            Assert.True(shown);
        }

        [Fact]
        public void PagesSwitchAndCalculate()
        {
            using (var g = new frmGear())
            {
                g.Show();
                var panel = Ui.Field<Panel>(g, "panel1");
                // The page shown is always the first control of panel1, and each menu switch
                // replaces it.
                Control cyl = panel.Controls[0];
                Assert.Equal("40", Result(cyl, "分度圆直径 d1"));
                Ui.Click(g, "ToolStrength_Click");
                Assert.NotEqual("", Result(cyl, "齿面接触应力"));
                Ui.Click(g, "mnuLessT_Click");
                Assert.Equal("-1", Result(cyl, "少齿差传动比"));

                Ui.Click(g, "圆锥齿轮设计ToolStripMenuItem_Click");
                Control bevel = panel.Controls[0];
                Assert.NotSame(cyl, bevel);
                Assert.Equal("26.5651", Result(bevel, "分锥角 δ1"));

                Ui.Click(g, "蜗轮蜗杆设计ToolStripMenuItem_Click");
                // The worm page is the panel1 of the frmExpert_Worm held in field g3, the same
                // instance, not a copy.
                Assert.Same(Ui.Field<Panel>(Ui.Field<frmExpert_Worm>(g, "g3"), "panel1"), panel.Controls[0]);
                Ui.Click(g, "toolCalculate_Click");
                // Find is called with true, so it searches the page's nested controls for txta.
                Assert.Equal("44.95", panel.Controls[0].Controls.Find("txta", true)[0].Text);

                Ui.Click(g, "mnuInv_Click");
                // The click returns with the involute window still open, so it is looked up in
                // OpenForms and closed by hand.
                var inv = Application.OpenForms.OfType<frmInvolute>().Single();
                Assert.Equal("0.014904", inv.Controls[0].Controls.OfType<TextBox>().Last().Text);
                inv.Close();
            }
        }
    }
}
