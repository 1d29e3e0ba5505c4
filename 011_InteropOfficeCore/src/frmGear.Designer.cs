namespace Interop.Office.Core
{
    partial class frmGear
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.圆柱齿轮设计ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.圆锥齿轮设计ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.蜗轮蜗杆设计ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStrength = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLessT = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInv = new System.Windows.Forms.ToolStripMenuItem();
            this.toolReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolCalculate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(688, 389);
            this.panel1.TabIndex = 1;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.圆柱齿轮设计ToolStripMenuItem,
            this.圆锥齿轮设计ToolStripMenuItem,
            this.蜗轮蜗杆设计ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.ToolStrength,
            this.mnuLessT,
            this.mnuInv,
            this.toolReport,
            this.toolCalculate});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(688, 25);
            this.menuStrip1.TabIndex = 24;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 圆柱齿轮设计ToolStripMenuItem
            // 
            this.圆柱齿轮设计ToolStripMenuItem.Image = global::WormGearAndWormDesign.Properties.Resources.gear1;
            this.圆柱齿轮设计ToolStripMenuItem.Name = "圆柱齿轮设计ToolStripMenuItem";
            this.圆柱齿轮设计ToolStripMenuItem.Size = new System.Drawing.Size(108, 21);
            this.圆柱齿轮设计ToolStripMenuItem.Text = "圆柱齿轮设计";
            this.圆柱齿轮设计ToolStripMenuItem.Click += new System.EventHandler(this.圆柱齿轮设计ToolStripMenuItem_Click);
            // 
            // 圆锥齿轮设计ToolStripMenuItem
            // 
            this.圆锥齿轮设计ToolStripMenuItem.Image = global::WormGearAndWormDesign.Properties.Resources.gear2;
            this.圆锥齿轮设计ToolStripMenuItem.Name = "圆锥齿轮设计ToolStripMenuItem";
            this.圆锥齿轮设计ToolStripMenuItem.Size = new System.Drawing.Size(108, 21);
            this.圆锥齿轮设计ToolStripMenuItem.Text = "圆锥齿轮设计";
            this.圆锥齿轮设计ToolStripMenuItem.Click += new System.EventHandler(this.圆锥齿轮设计ToolStripMenuItem_Click);
            // 
            // 蜗轮蜗杆设计ToolStripMenuItem
            // 
            this.蜗轮蜗杆设计ToolStripMenuItem.Image = global::WormGearAndWormDesign.Properties.Resources.gear4;
            this.蜗轮蜗杆设计ToolStripMenuItem.Name = "蜗轮蜗杆设计ToolStripMenuItem";
            this.蜗轮蜗杆设计ToolStripMenuItem.Size = new System.Drawing.Size(108, 21);
            this.蜗轮蜗杆设计ToolStripMenuItem.Text = "蜗轮蜗杆设计";
            this.蜗轮蜗杆设计ToolStripMenuItem.Click += new System.EventHandler(this.蜗轮蜗杆设计ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Enabled = false;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(23, 21);
            this.toolStripMenuItem1.Text = "|";
            // 
            // ToolStrength
            // 
            this.ToolStrength.Image = global::WormGearAndWormDesign.Properties.Resources.PlayerStop;
            this.ToolStrength.Name = "ToolStrength";
            this.ToolStrength.Size = new System.Drawing.Size(60, 21);
            this.ToolStrength.Text = "强度";
            this.ToolStrength.Click += new System.EventHandler(this.ToolStrength_Click);
            // 
            // mnuLessT
            // 
            this.mnuLessT.Image = global::WormGearAndWormDesign.Properties.Resources.settings;
            this.mnuLessT.Name = "mnuLessT";
            this.mnuLessT.Size = new System.Drawing.Size(72, 21);
            this.mnuLessT.Text = "少差齿";
            this.mnuLessT.Click += new System.EventHandler(this.mnuLessT_Click);
            // 
            // mnuInv
            // 
            this.mnuInv.Image = global::WormGearAndWormDesign.Properties.Resources.fx;
            this.mnuInv.Name = "mnuInv";
            this.mnuInv.Size = new System.Drawing.Size(60, 21);
            this.mnuInv.Text = "函数";
            this.mnuInv.Click += new System.EventHandler(this.mnuInv_Click);
            // 
            // toolReport
            // 
            this.toolReport.Image = global::WormGearAndWormDesign.Properties.Resources.text;
            this.toolReport.Name = "toolReport";
            this.toolReport.Size = new System.Drawing.Size(60, 21);
            this.toolReport.Text = "报告";
            this.toolReport.Click += new System.EventHandler(this.报告ToolStripMenuItem_Click);
            // 
            // toolCalculate
            // 
            this.toolCalculate.Image = global::WormGearAndWormDesign.Properties.Resources.Calcurate;
            this.toolCalculate.Name = "toolCalculate";
            this.toolCalculate.Size = new System.Drawing.Size(60, 21);
            this.toolCalculate.Text = "计算";
            this.toolCalculate.Click += new System.EventHandler(this.toolCalculate_Click);
            // 
            // frmGear
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(688, 414);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmGear";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "1";
            this.Text = "迈迪齿轮设计";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGear_FormClosing);
            this.Load += new System.EventHandler(this.frmGear_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 圆柱齿轮设计ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 圆锥齿轮设计ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 蜗轮蜗杆设计ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ToolStrength;
        private System.Windows.Forms.ToolStripMenuItem mnuInv;
        private System.Windows.Forms.ToolStripMenuItem mnuLessT;
        private System.Windows.Forms.ToolStripMenuItem toolReport;
        private System.Windows.Forms.ToolStripMenuItem toolCalculate;
    }
}
