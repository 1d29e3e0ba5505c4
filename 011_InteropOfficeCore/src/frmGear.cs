/*
 * Hosts three gear design forms inside one window by moving the chosen form's panel1 into this
 * form's panel and resizing the window to fit. Each child form is created, and its load handler
 * run, the first time its menu item is picked. It is then kept in g1, g2 or g3 for reuse until
 * this form closes and disposes it. The idx field records which child is showing, and the Report
 * and Calculate items forward their click to the same item on that child. Loading picks the
 * cylindrical design first, so g1 exists before the Strength and tooth items, which always forward
 * to g1, can be clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Interop.Office.Core
{
    internal partial class frmGear : Form
    {
        internal frmGear()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Width and height the form adds around panel1 for borders, title and menu. They are
        /// measured once on load so the window can be sized around any hosted panel.
        /// </summary>
        int xadd = 0;
        int yadd = 0;
        string baseText = "";
        /// <summary>
        /// 1 is cylinder, 2 bevel, 3 worm. Any other value makes Report and Calculate do nothing.
        /// </summary>
        int idx = 1;
        frmExpert_Cylinder g1 = null;
        frmExpert_Bevel g2 = null;
        frmExpert_Worm g3 = null;
        private void frmGear_Load(object sender, EventArgs e)
        {
            // Measured before any panel is hosted, while panel1 still fills the client area below
            // the menu.
            xadd = this.Width - panel1.Width;
            yadd = this.Height - panel1.Height;
            baseText = this.Text;

            // The handler ignores its arguments, so null is passed for both.
            圆柱齿轮设计ToolStripMenuItem_Click(null, null);
        }

        private void frmGear_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The child forms are never shown, so they are disposed here. This also covers the
            // panels that were moved into this window.
            if (g1 != null) g1.Dispose();
            if (g2 != null) g2.Dispose();
            if (g3 != null) g3.Dispose();
        }

        void SetDynamicForm(string strName, Control ctl)
        {
            // Clear only detaches the previous panel without disposing it, so it can be shown
            // again later from its cached form.
            panel1.Controls.Clear();
            panel1.Controls.Add(ctl);
            this.Text = baseText + "-" + strName;

            ctl.Location = new Point(0, 0);
            // For example, a 600 by 400 panel with xadd 6 and yadd 50 gives a 606 by 450 window.
            this.Size = new Size(ctl.Width + xadd, ctl.Height + yadd);
            StringOperate.Big5Convert(this.FindForm());
        }

        private void 圆柱齿轮设计ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            idx = 1;
            ToolStrength.Visible = true;
            mnuLessT.Visible = true;
            mnuInv.Visible = true;
            if (g1 == null)
            {
                g1 = new frmExpert_Cylinder();
                // The load handler is called directly because the child form itself is never shown
                // and its Load event never fires.
                g1.frmExpert_Load(null,null);
            }
            SetDynamicForm("圆柱齿轮", g1.panel1);
        }

        private void 圆锥齿轮设计ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            idx = 2;
            ToolStrength.Visible = false;
            mnuLessT.Visible = false;
            mnuInv.Visible = false;
            if (g2 == null)
            {
                g2 = new frmExpert_Bevel();
                g2.frmExpert_Load(null, null);
            }
            SetDynamicForm("圆锥齿轮", g2.panel1);
        }

        private void 蜗轮蜗杆设计ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            idx = 3;
            ToolStrength.Visible = false;
            mnuLessT.Visible = false;
            mnuInv.Visible = false;
            if (g3 == null)
            {
                g3 = new frmExpert_Worm();
                g3.frmExpert_Load(null, null);
            }
            SetDynamicForm("蜗轮蜗杆", g3.panel1);
        }

        private void ToolStrength_Click(object sender, EventArgs e)
        {
            // Relies on g1, which the load step always creates.
            g1.ToolStrength.PerformClick();
        }

        private void mnuLessT_Click(object sender, EventArgs e)
        {
            g1.toolLessT.PerformClick();
        }

        private void mnuInv_Click(object sender, EventArgs e)
        {
            frmInvolute a = new frmInvolute();
            a.Show();
            a.BringToFront();
        }

        private void 报告ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (idx == 1)
            {
                g1.toolReport.PerformClick();
            }
            else if (idx == 2)
            {
                g2.toolReport.PerformClick();
            }
            else if (idx == 3)
            {
                g3.toolReport.PerformClick();
            }
        }

        private void toolCalculate_Click(object sender, EventArgs e)
        {
            if (idx == 1)
            {
                g1.toolCalculate.PerformClick();
            }
            else if (idx == 2)
            {
                g2.toolCalculate.PerformClick();
            }
            else if (idx == 3)
            {
                g3.toolCalculate.PerformClick();
            }
        }
    }
}
