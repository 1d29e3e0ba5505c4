/*
 * Builds a straight bevel gear calculation on a GearPage with five input rows holding defaults and
 * eleven read-only result rows. toolCalculate_Click reads the inputs through GearPage.V, derives
 * the cone geometry in radians, and writes each result rounded to four places through
 * GearPage.Set. Any text that fails to convert ends in one message box, and the results already
 * written stay as they were. frmExpert_Load only performs a click on the calculate item.
 */
using System;
using System.Windows.Forms;

namespace Interop.Office.Core
{
    /// <summary>
    /// Straight bevel gear page of frmGear (shaft angle 90°): cone angles, diameters, cone
    /// distance and face width. Never shown itself: frmGear shows panel1 and clicks the items.
    /// </summary>
    partial class frmExpert_Bevel : System.Windows.Forms.Form
    {
        private readonly GearPage page = new GearPage();
        internal Panel panel1;
        internal ToolStripMenuItem toolReport = new ToolStripMenuItem("报告");
        internal ToolStripMenuItem toolCalculate = new ToolStripMenuItem("计算");
        private TextBox txtM, txtZ1, txtZ2, txtHa, txtC;
        private TextBox txtDelta1, txtDelta2, txtD1, txtD2, txtDa1, txtDa2, txtDf1, txtDf2, txtR, txtB, txtI;

        /// <summary>
        /// The order of the Add calls sets each row's place in its column and the order of the
        /// lines that Report writes.
        /// </summary>
        internal frmExpert_Bevel()
        {
            Text = "圆锥齿轮";
            txtM = page.Add("大端模数 m (mm)", "3");
            txtZ1 = page.Add("小齿轮齿数 z1", "20");
            txtZ2 = page.Add("大齿轮齿数 z2", "40");
            txtHa = page.Add("齿顶高系数 ha*", "1");
            txtC = page.Add("顶隙系数 c*", "0.2");
            txtDelta1 = page.Add("分锥角 δ1 (°)", null);
            txtDelta2 = page.Add("分锥角 δ2 (°)", null);
            txtD1 = page.Add("分度圆直径 d1", null);
            txtD2 = page.Add("分度圆直径 d2", null);
            txtDa1 = page.Add("齿顶圆直径 da1", null);
            txtDa2 = page.Add("齿顶圆直径 da2", null);
            txtDf1 = page.Add("齿根圆直径 df1", null);
            txtDf2 = page.Add("齿根圆直径 df2", null);
            txtR = page.Add("锥距 R", null);
            txtB = page.Add("齿宽 b (R/3)", null);
            txtI = page.Add("传动比 i", null);
            panel1 = page.Panel;
            Controls.Add(panel1);
            toolCalculate.Click += toolCalculate_Click;
            toolReport.Click += (s, e) => page.Report("圆锥齿轮设计报告", "report_bevel.txt");
        }

        internal void frmExpert_Load(object sender, EventArgs e)
        {
            toolCalculate.PerformClick();
        }

        private void toolCalculate_Click(object sender, EventArgs e)
        {
            try
            {
                double m = GearPage.V(txtM), z1 = GearPage.V(txtZ1), z2 = GearPage.V(txtZ2);
                double ha = GearPage.V(txtHa) * m, hf = (GearPage.V(txtHa) + GearPage.V(txtC)) * m;
                // Pitch cone angles in radians, with δ1 + δ2 = 90°. With the defaults z1 = 20 and
                // z2 = 40, δ1 = atan(0.5) = 26.5651° and δ2 = 63.4349°.
                double d1 = Math.Atan(z1 / z2), d2 = Math.PI / 2 - d1;
                // Outer cone distance R = m·√(z1² + z2²)/2. With the defaults, 3·√2000/2 = 67.082,
                // so the face width R/3 = 22.3607.
                double r = m * Math.Sqrt(z1 * z1 + z2 * z2) / 2;
                GearPage.Set(txtDelta1, d1 * 180 / Math.PI);
                GearPage.Set(txtDelta2, d2 * 180 / Math.PI);
                GearPage.Set(txtD1, m * z1);
                GearPage.Set(txtD2, m * z2);
                // The addendum is projected onto the diameter by cos δ. With the defaults, da1 =
                // 60 + 2·3·0.8944 = 65.3666.
                GearPage.Set(txtDa1, m * z1 + 2 * ha * Math.Cos(d1));
                GearPage.Set(txtDa2, m * z2 + 2 * ha * Math.Cos(d2));
                // hf = (ha* + c*)·m = 3.6 with the defaults, so df1 = 60 − 7.2·0.8944 = 53.5601.
                GearPage.Set(txtDf1, m * z1 - 2 * hf * Math.Cos(d1));
                GearPage.Set(txtDf2, m * z2 - 2 * hf * Math.Cos(d2));
                GearPage.Set(txtR, r);
                GearPage.Set(txtB, r / 3);
                GearPage.Set(txtI, z2 / z1);
            }
            catch (Exception er)
            {
                StringOperate.Alert(er.Message);
            }
        }
    }
}
