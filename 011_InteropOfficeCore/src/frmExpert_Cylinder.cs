/*
 * Builds a spur gear page on a GearPage with nine input rows and twelve result rows, and wires one
 * menu item to each of its three calculations and to the report. Each handler reads only the input
 * boxes through GearPage.V, so the handlers can run in any order and each fills only its own
 * result rows. Every handler shows a conversion error in a message box and leaves the remaining
 * results unchanged. frmExpert_Load performs a click on the calculate item.
 */
using System;
using System.Windows.Forms;

namespace Interop.Office.Core
{
    /// <summary>
    /// Cylindrical (spur) gear page of frmGear: geometry of a standard external pair, contact
    /// strength (强度) and the small-tooth-difference internal pair (少差齿). Never shown itself:
    /// frmGear shows panel1 and clicks the items.
    /// </summary>
    internal partial class frmExpert_Cylinder : Form
    {
        private readonly GearPage page = new GearPage();
        internal Panel panel1;
        internal ToolStripMenuItem ToolStrength = new ToolStripMenuItem("强度");
        internal ToolStripMenuItem toolLessT = new ToolStripMenuItem("少差齿");
        internal ToolStripMenuItem toolReport = new ToolStripMenuItem("报告");
        internal ToolStripMenuItem toolCalculate = new ToolStripMenuItem("计算");
        private TextBox txtM, txtZ1, txtZ2, txtA, txtHa, txtC, txtB, txtP, txtN;
        private TextBox txtD1, txtD2, txtDa1, txtDa2, txtDf1, txtDf2, txtCenter, txtI, txtSigmaH, txtZd, txtIhv, txtAi;

        internal frmExpert_Cylinder()
        {
            Text = "圆柱齿轮";
            txtM = page.Add("模数 m (mm)", "2");
            txtZ1 = page.Add("小齿轮齿数 z1", "20");
            txtZ2 = page.Add("大齿轮齿数 z2", "40");
            txtA = page.Add("压力角 α (°)", "20");
            txtHa = page.Add("齿顶高系数 ha*", "1");
            txtC = page.Add("顶隙系数 c*", "0.25");
            txtB = page.Add("齿宽 b (mm)", "20");
            txtP = page.Add("功率 P (kW)", "1");
            txtN = page.Add("小齿轮转速 n1 (r/min)", "1000");
            txtD1 = page.Add("分度圆直径 d1", null);
            txtD2 = page.Add("分度圆直径 d2", null);
            txtDa1 = page.Add("齿顶圆直径 da1", null);
            txtDa2 = page.Add("齿顶圆直径 da2", null);
            txtDf1 = page.Add("齿根圆直径 df1", null);
            txtDf2 = page.Add("齿根圆直径 df2", null);
            txtCenter = page.Add("中心距 a", null);
            txtI = page.Add("传动比 i", null);
            txtSigmaH = page.Add("齿面接触应力 σH (MPa)", null);
            txtZd = page.Add("齿差 z2-z1", null);
            txtIhv = page.Add("少齿差传动比 iHV", null);
            txtAi = page.Add("内啮合中心距 a'", null);
            panel1 = page.Panel;
            Controls.Add(panel1);
            toolCalculate.Click += toolCalculate_Click;
            ToolStrength.Click += ToolStrength_Click;
            toolLessT.Click += toolLessT_Click;
            toolReport.Click += (s, e) => page.Report("圆柱齿轮设计报告", "report_cylinder.txt");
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
                // Addendum and dedendum in millimetres. With the defaults m = 2, ha* = 1 and c* =
                // 0.25, ha = 2 and hf = 2.5.
                double ha = GearPage.V(txtHa) * m, hf = (GearPage.V(txtHa) + GearPage.V(txtC)) * m;
                GearPage.Set(txtD1, m * z1);
                GearPage.Set(txtD2, m * z2);
                // Standard external gear without profile shift. With the defaults, d1 = 40, da1 =
                // 44, df1 = 35, d2 = 80, da2 = 84 and df2 = 75.
                GearPage.Set(txtDa1, m * z1 + 2 * ha);
                GearPage.Set(txtDa2, m * z2 + 2 * ha);
                GearPage.Set(txtDf1, m * z1 - 2 * hf);
                GearPage.Set(txtDf2, m * z2 - 2 * hf);
                // With the defaults, a = 2·60/2 = 60.
                GearPage.Set(txtCenter, m * (z1 + z2) / 2);
                // Double division, so z1 = 0 gives infinity rather than an exception.
                GearPage.Set(txtI, z2 / z1);
            }
            catch (Exception er)
            {
                StringOperate.Alert(er.Message);
            }
        }

        /// <summary>Contact stress σH = ZE·ZH·√(Ft/(b·d1)·(u+1)/u), ZE = 189.8 (steel), K = 1.</summary>
        private void ToolStrength_Click(object sender, EventArgs e)
        {
            try
            {
                // u is the gear ratio z2/z1; the pressure angle is converted to radians on the
                // next line.
                double d1 = GearPage.V(txtM) * GearPage.V(txtZ1), u = GearPage.V(txtZ2) / GearPage.V(txtZ1);
                double a = GearPage.V(txtA) * Math.PI / 180;
                // Tangential force Ft = 2·T1/d1, where T1 = 9550·P/n1 N·m and the factor 1000
                // turns it into N·mm. With the defaults, T1 = 9550 N·mm and Ft = 2·9550/40 = 477.5
                // N.
                double ft = 2000 * 9550 * GearPage.V(txtP) / GearPage.V(txtN) / d1;
                // Zone factor ZH = √(2/(sin α·cos α)). At 20° this is √(2/0.32139) = 2.4946.
                double zh = Math.Sqrt(2 / (Math.Sin(a) * Math.Cos(a)));
                // With the defaults, σH = 189.8·2.4946·√(477.5/800·1.5) = 473.47·0.9462, about 448
                // MPa.
                GearPage.Set(txtSigmaH, 189.8 * zh * Math.Sqrt(ft / (GearPage.V(txtB) * d1) * (u + 1) / u));
            }
            catch (Exception er)
            {
                StringOperate.Alert(er.Message);
            }
        }

        /// <summary>z1 as the planet in the ring z2: tooth difference, iHV = -z1/(z2-z1), a' = m(z2-z1)/2.</summary>
        private void toolLessT_Click(object sender, EventArgs e)
        {
            try
            {
                double m = GearPage.V(txtM), z1 = GearPage.V(txtZ1), z2 = GearPage.V(txtZ2);
                GearPage.Set(txtZd, z2 - z1);
                // With the defaults, the difference is 20, iHV = −20/20 = −1 and a' = 2·20/2 = 20.
                // Equal tooth counts divide by zero and give infinity or NaN rather than an
                // exception.
                GearPage.Set(txtIhv, -z1 / (z2 - z1));
                GearPage.Set(txtAi, m * (z2 - z1) / 2);
            }
            catch (Exception er)
            {
                StringOperate.Alert(er.Message);
            }
        }
    }
}
