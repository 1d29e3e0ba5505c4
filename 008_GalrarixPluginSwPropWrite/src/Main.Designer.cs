namespace Galrarix.Plugin.SwPropWrite
{
    partial class Main
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 (the fields are declared in Main.cs, Dispose in Main.Menus.cs)
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.stripMenuSet = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_propListSet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_clearModelProp = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_readHasAllProp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_setMaterial = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_aferWriteClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_noExistLoadRecommend = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_nullAsNoExist = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_saveAsNameRule = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_defaultReadHasProp = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_defaultReadSetListProp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_readSlasmSelctedProp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWriteProp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAsmSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panelProp = new System.Windows.Forms.Panel();
            this.LblDS = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripMenuSet,
            this.menuRefresh,
            this.menuWriteProp,
            this.menuAsmSelect});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(424, 25);
            this.menuStrip1.TabIndex = 0;
            // 
            // stripMenuSet
            // 
            this.stripMenuSet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_propListSet,
            this.toolStripSeparator1,
            this.menu_clearModelProp,
            this.menu_readHasAllProp,
            this.toolStripSeparator2,
            this.menu_setMaterial,
            this.toolStripSeparator3,
            this.menu_aferWriteClose,
            this.toolStripSeparator4,
            this.menu_noExistLoadRecommend,
            this.menu_nullAsNoExist,
            this.toolStripSeparator5,
            this.menu_saveAsNameRule,
            this.toolStripSeparator6,
            this.menu_defaultReadHasProp,
            this.menu_defaultReadSetListProp,
            this.toolStripSeparator7,
            this.menu_readSlasmSelctedProp});
            this.stripMenuSet.Name = "stripMenuSet";
            this.stripMenuSet.Text = "设置";
            // 
            // menu_propListSet
            // 
            this.menu_propListSet.Name = "menu_propListSet";
            this.menu_propListSet.Text = "属性卡设置...";
            this.menu_propListSet.Click += new System.EventHandler(this.menu_propListSet_Click);
            // 
            // menu_clearModelProp
            // 
            this.menu_clearModelProp.Name = "menu_clearModelProp";
            this.menu_clearModelProp.Text = "清空模型属性";
            this.menu_clearModelProp.Click += new System.EventHandler(this.menu_clearModelProp_Click);
            // 
            // menu_readHasAllProp
            // 
            this.menu_readHasAllProp.Name = "menu_readHasAllProp";
            this.menu_readHasAllProp.Text = "读取模型属性";
            this.menu_readHasAllProp.Click += new System.EventHandler(this.menu_readHasAllProp_Click);
            // 
            // menu_setMaterial
            // 
            this.menu_setMaterial.Name = "menu_setMaterial";
            this.menu_setMaterial.Text = "选择材料";
            this.menu_setMaterial.Click += new System.EventHandler(this.menu_setMaterial_Click);
            // 
            // menu_aferWriteClose
            // 
            this.menu_aferWriteClose.Name = "menu_aferWriteClose";
            this.menu_aferWriteClose.Text = "写入后关闭";
            this.menu_aferWriteClose.Click += new System.EventHandler(this.menu_aferWriteClose_Click);
            // 
            // menu_noExistLoadRecommend
            // 
            this.menu_noExistLoadRecommend.Name = "menu_noExistLoadRecommend";
            this.menu_noExistLoadRecommend.Text = "不存在的属性加载推荐值";
            this.menu_noExistLoadRecommend.Click += new System.EventHandler(this.menu_noExistLoadRecommend_Click);
            // 
            // menu_nullAsNoExist
            // 
            this.menu_nullAsNoExist.Name = "menu_nullAsNoExist";
            this.menu_nullAsNoExist.Text = "空值视为不存在";
            this.menu_nullAsNoExist.Click += new System.EventHandler(this.menu_nullAsNoExist_Click);
            // 
            // menu_saveAsNameRule
            // 
            this.menu_saveAsNameRule.Name = "menu_saveAsNameRule";
            this.menu_saveAsNameRule.Text = "写入后按命名规则另存";
            this.menu_saveAsNameRule.Click += new System.EventHandler(this.menu_saveAsNameRule_Click);
            // 
            // menu_defaultReadHasProp
            // 
            this.menu_defaultReadHasProp.Name = "menu_defaultReadHasProp";
            this.menu_defaultReadHasProp.Text = "默认加载模型属性";
            this.menu_defaultReadHasProp.Click += new System.EventHandler(this.menu_defaultReadHasProp_Click);
            // 
            // menu_defaultReadSetListProp
            // 
            this.menu_defaultReadSetListProp.Name = "menu_defaultReadSetListProp";
            this.menu_defaultReadSetListProp.Text = "默认加载属性卡属性";
            this.menu_defaultReadSetListProp.Click += new System.EventHandler(this.menu_defaultReadSetListProp_Click);
            // 
            // menu_readSlasmSelctedProp
            // 
            this.menu_readSlasmSelctedProp.Name = "menu_readSlasmSelctedProp";
            this.menu_readSlasmSelctedProp.Text = "读取装配体中选中项的属性";
            this.menu_readSlasmSelctedProp.Click += new System.EventHandler(this.menu_readSlasmSelctedProp_Click);
            // 
            // menuRefresh
            // 
            this.menuRefresh.Name = "menuRefresh";
            this.menuRefresh.Text = "刷新";
            this.menuRefresh.Click += new System.EventHandler(this.menuRefresh_Click);
            // 
            // menuWriteProp
            // 
            this.menuWriteProp.Name = "menuWriteProp";
            this.menuWriteProp.Text = "写入";
            this.menuWriteProp.Click += new System.EventHandler(this.menuWriteProp_Click);
            // 
            // menuAsmSelect
            // 
            this.menuAsmSelect.Name = "menuAsmSelect";
            this.menuAsmSelect.Text = "选中项";
            this.menuAsmSelect.Visible = false;
            this.menuAsmSelect.Click += new System.EventHandler(this.menuAsmSelect_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(424, 24);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 16);
            this.label1.Text = "属性名称";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(99, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 16);
            this.label2.Text = "属性值";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label3.Location = new System.Drawing.Point(344, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 16);
            this.label3.Text = "写入位置";
            // 
            // panelProp
            // 
            this.panelProp.AutoScroll = true;
            this.panelProp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProp.Location = new System.Drawing.Point(0, 49);
            this.panelProp.Name = "panelProp";
            this.panelProp.Size = new System.Drawing.Size(424, 440);
            this.panelProp.TabIndex = 2;
            // 
            // LblDS
            // 
            this.LblDS.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LblDS.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LblDS.ForeColor = System.Drawing.Color.RoyalBlue;
            this.LblDS.Location = new System.Drawing.Point(0, 489);
            this.LblDS.Name = "LblDS";
            this.LblDS.Size = new System.Drawing.Size(424, 22);
            this.LblDS.Text = "打赏";
            this.LblDS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LblDS.Click += new System.EventHandler(this.LblDS_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 511);
            this.Controls.Add(this.panelProp);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.LblDS);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "属性卡";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
