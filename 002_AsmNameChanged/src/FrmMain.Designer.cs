namespace AsmNameChanged
{
    partial class FrmMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            PresentationControls.CheckBoxProperties checkBoxProperties1 = new PresentationControls.CheckBoxProperties();
            CommonTools.TreeListColumn treeListColumn1 = new CommonTools.TreeListColumn("oldName", "原名称");
            CommonTools.TreeListColumn treeListColumn2 = new CommonTools.TreeListColumn("picture", "图纸");
            CommonTools.TreeListColumn treeListColumn3 = new CommonTools.TreeListColumn("NewName", "新名称");
            CommonTools.TreeListColumn treeListColumn4 = new CommonTools.TreeListColumn("Remarks", "状态");
            CommonTools.TreeListColumn treeListColumn5 = new CommonTools.TreeListColumn("comPath", "文件路径");
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblHelp = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.chkLog = new System.Windows.Forms.CheckBox();
            this.chkPic = new System.Windows.Forms.CheckBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.txtComponetPath = new System.Windows.Forms.TextBox();
            this.pnlSecondTop = new System.Windows.Forms.Panel();
            this.tabTools = new System.Windows.Forms.TabControl();
            this.tabReplace = new System.Windows.Forms.TabPage();
            this.btnRepPreview = new System.Windows.Forms.Button();
            this.btnRepModify = new System.Windows.Forms.Button();
            this.txtNewRep = new System.Windows.Forms.TextBox();
            this.lblNewRep = new System.Windows.Forms.Label();
            this.cbOldRep = new System.Windows.Forms.ComboBox();
            this.lblOldRep = new System.Windows.Forms.Label();
            this.tab = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.cbAffixName = new System.Windows.Forms.ComboBox();
            this.lblAffix = new System.Windows.Forms.Label();
            this.btnAffixModify = new System.Windows.Forms.Button();
            this.btnAffixPreview = new System.Windows.Forms.Button();
            this.txtPostfix = new System.Windows.Forms.TextBox();
            this.lblPostFix = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.labPrefix = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.nudPartRep = new System.Windows.Forms.NumericUpDown();
            this.btnPartModify = new System.Windows.Forms.Button();
            this.btnPartPreview = new System.Windows.Forms.Button();
            this.chkReserver = new System.Windows.Forms.CheckBox();
            this.lblWei = new System.Windows.Forms.Label();
            this.rbNext = new System.Windows.Forms.RadioButton();
            this.rbPrev = new System.Windows.Forms.RadioButton();
            this.txtSplit = new System.Windows.Forms.TextBox();
            this.lblPartRep = new System.Windows.Forms.Label();
            this.tabIncr = new System.Windows.Forms.TabPage();
            this.nudStart = new System.Windows.Forms.NumericUpDown();
            this.lblStart = new System.Windows.Forms.Label();
            this.lblRemarkIncr = new System.Windows.Forms.Label();
            this.btnIncrModify = new System.Windows.Forms.Button();
            this.btnIncrPrivew = new System.Windows.Forms.Button();
            this.nudIncr = new System.Windows.Forms.NumericUpDown();
            this.lblIncrem = new System.Windows.Forms.Label();
            this.cbIncr = new System.Windows.Forms.ComboBox();
            this.lblIncr = new System.Windows.Forms.Label();
            this.tabProperty = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkPostProp = new System.Windows.Forms.CheckBox();
            this.chkPreProp = new System.Windows.Forms.CheckBox();
            this.rbConfigure = new System.Windows.Forms.RadioButton();
            this.rbDefine = new System.Windows.Forms.RadioButton();
            this.lblRemarkProp = new System.Windows.Forms.Label();
            this.chkcbProp = new PresentationControls.CheckBoxComboBox();
            this.btnPropModify = new System.Windows.Forms.Button();
            this.btnPropPreivew = new System.Windows.Forms.Button();
            this.lblPropoerty = new System.Windows.Forms.Label();
            this.cbProp = new System.Windows.Forms.ComboBox();
            this.lblPropName = new System.Windows.Forms.Label();
            this.pnlHit = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbAssem = new System.Windows.Forms.ProgressBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblBar = new System.Windows.Forms.Label();
            this.lblHit = new System.Windows.Forms.Label();
            this.tmHit = new System.Windows.Forms.Timer(this.components);
            this.pnlClient = new System.Windows.Forms.Panel();
            this.tvAsmTree = new CommonTools.TreeListView();
            this.pnlTop.SuspendLayout();
            this.pnlSecondTop.SuspendLayout();
            this.tabTools.SuspendLayout();
            this.tabReplace.SuspendLayout();
            this.tab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPartRep)).BeginInit();
            this.tabIncr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudIncr)).BeginInit();
            this.tabProperty.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlHit.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvAsmTree)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblHelp);
            this.pnlTop.Controls.Add(this.btnHelp);
            this.pnlTop.Controls.Add(this.chkLog);
            this.pnlTop.Controls.Add(this.chkPic);
            this.pnlTop.Controls.Add(this.btnRefresh);
            this.pnlTop.Controls.Add(this.btnBrowser);
            this.pnlTop.Controls.Add(this.txtComponetPath);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(875, 45);
            this.pnlTop.TabIndex = 5;
            // 
            // lblHelp
            // 
            this.lblHelp.AutoSize = true;
            this.lblHelp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblHelp.Location = new System.Drawing.Point(699, 5);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(53, 12);
            this.lblHelp.TabIndex = 10;
            this.lblHelp.Text = "视频演示";
            this.lblHelp.Click += new System.EventHandler(this.lblHelp_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnHelp.ImageIndex = 0;
            this.btnHelp.ImageList = this.imageList1;
            this.btnHelp.Location = new System.Drawing.Point(830, 0);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(45, 45);
            this.btnHelp.TabIndex = 9;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // imageList1
            // 
            this.imageList1.Images.Add("help.ico", Properties.Resources.help);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // chkLog
            // 
            this.chkLog.AutoSize = true;
            this.chkLog.Location = new System.Drawing.Point(585, 26);
            this.chkLog.Name = "chkLog";
            this.chkLog.Size = new System.Drawing.Size(72, 16);
            this.chkLog.TabIndex = 8;
            this.chkLog.Text = "记录日志";
            this.chkLog.UseVisualStyleBackColor = true;
            // 
            // chkPic
            // 
            this.chkPic.AutoSize = true;
            this.chkPic.Checked = true;
            this.chkPic.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPic.Enabled = false;
            this.chkPic.Location = new System.Drawing.Point(585, 4);
            this.chkPic.Name = "chkPic";
            this.chkPic.Size = new System.Drawing.Size(108, 16);
            this.chkPic.TabIndex = 7;
            this.chkPic.Text = "同步修改图纸名";
            this.chkPic.UseVisualStyleBackColor = true;
            this.chkPic.CheckedChanged += new System.EventHandler(this.chkPic_CheckedChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(505, 9);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 25);
            this.btnRefresh.TabIndex = 6;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnBrowser
            // 
            this.btnBrowser.Location = new System.Drawing.Point(424, 10);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(75, 25);
            this.btnBrowser.TabIndex = 5;
            this.btnBrowser.Text = "选择装配体目录";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // txtComponetPath
            // 
            this.txtComponetPath.Location = new System.Drawing.Point(12, 12);
            this.txtComponetPath.Name = "txtComponetPath";
            this.txtComponetPath.ReadOnly = true;
            this.txtComponetPath.Size = new System.Drawing.Size(394, 21);
            this.txtComponetPath.TabIndex = 4;
            // 
            // pnlSecondTop
            // 
            this.pnlSecondTop.Controls.Add(this.tabTools);
            this.pnlSecondTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSecondTop.Location = new System.Drawing.Point(0, 45);
            this.pnlSecondTop.Name = "pnlSecondTop";
            this.pnlSecondTop.Size = new System.Drawing.Size(875, 84);
            this.pnlSecondTop.TabIndex = 6;
            // 
            // tabTools
            // 
            this.tabTools.Controls.Add(this.tabReplace);
            this.tabTools.Controls.Add(this.tab);
            this.tabTools.Controls.Add(this.tabPage1);
            this.tabTools.Controls.Add(this.tabIncr);
            this.tabTools.Controls.Add(this.tabProperty);
            this.tabTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabTools.Location = new System.Drawing.Point(0, 0);
            this.tabTools.Name = "tabTools";
            this.tabTools.SelectedIndex = 0;
            this.tabTools.Size = new System.Drawing.Size(875, 84);
            this.tabTools.TabIndex = 0;
            // 
            // tabReplace
            // 
            this.tabReplace.Controls.Add(this.btnRepPreview);
            this.tabReplace.Controls.Add(this.btnRepModify);
            this.tabReplace.Controls.Add(this.txtNewRep);
            this.tabReplace.Controls.Add(this.lblNewRep);
            this.tabReplace.Controls.Add(this.cbOldRep);
            this.tabReplace.Controls.Add(this.lblOldRep);
            this.tabReplace.Location = new System.Drawing.Point(4, 22);
            this.tabReplace.Name = "tabReplace";
            this.tabReplace.Padding = new System.Windows.Forms.Padding(3);
            this.tabReplace.Size = new System.Drawing.Size(867, 58);
            this.tabReplace.TabIndex = 0;
            this.tabReplace.Text = "批量替换";
            this.tabReplace.UseVisualStyleBackColor = true;
            // 
            // btnRepPreview
            // 
            this.btnRepPreview.Location = new System.Drawing.Point(526, 8);
            this.btnRepPreview.Name = "btnRepPreview";
            this.btnRepPreview.Size = new System.Drawing.Size(75, 25);
            this.btnRepPreview.TabIndex = 5;
            this.btnRepPreview.Text = "预览";
            this.btnRepPreview.UseVisualStyleBackColor = true;
            this.btnRepPreview.Click += new System.EventHandler(this.btnRepPreview_Click);
            // 
            // btnRepModify
            // 
            this.btnRepModify.Location = new System.Drawing.Point(607, 8);
            this.btnRepModify.Name = "btnRepModify";
            this.btnRepModify.Size = new System.Drawing.Size(75, 25);
            this.btnRepModify.TabIndex = 4;
            this.btnRepModify.Text = "批量替换";
            this.btnRepModify.UseVisualStyleBackColor = true;
            this.btnRepModify.Click += new System.EventHandler(this.btnRepModify_Click);
            // 
            // txtNewRep
            // 
            this.txtNewRep.Location = new System.Drawing.Point(392, 10);
            this.txtNewRep.Name = "txtNewRep";
            this.txtNewRep.Size = new System.Drawing.Size(125, 21);
            this.txtNewRep.TabIndex = 3;
            // 
            // lblNewRep
            // 
            this.lblNewRep.AutoSize = true;
            this.lblNewRep.Location = new System.Drawing.Point(330, 14);
            this.lblNewRep.Name = "lblNewRep";
            this.lblNewRep.Size = new System.Drawing.Size(59, 12);
            this.lblNewRep.TabIndex = 2;
            this.lblNewRep.Text = "新字符串:";
            // 
            // cbOldRep
            // 
            this.cbOldRep.FormattingEnabled = true;
            this.cbOldRep.Location = new System.Drawing.Point(64, 10);
            this.cbOldRep.Name = "cbOldRep";
            this.cbOldRep.Size = new System.Drawing.Size(260, 20);
            this.cbOldRep.TabIndex = 1;
            // 
            // lblOldRep
            // 
            this.lblOldRep.AutoSize = true;
            this.lblOldRep.Location = new System.Drawing.Point(8, 14);
            this.lblOldRep.Name = "lblOldRep";
            this.lblOldRep.Size = new System.Drawing.Size(59, 12);
            this.lblOldRep.TabIndex = 0;
            this.lblOldRep.Text = "原字符串:";
            // 
            // tab
            // 
            this.tab.Controls.Add(this.label2);
            this.tab.Controls.Add(this.cbAffixName);
            this.tab.Controls.Add(this.lblAffix);
            this.tab.Controls.Add(this.btnAffixModify);
            this.tab.Controls.Add(this.btnAffixPreview);
            this.tab.Controls.Add(this.txtPostfix);
            this.tab.Controls.Add(this.lblPostFix);
            this.tab.Controls.Add(this.txtPrefix);
            this.tab.Controls.Add(this.labPrefix);
            this.tab.Location = new System.Drawing.Point(4, 22);
            this.tab.Name = "tab";
            this.tab.Padding = new System.Windows.Forms.Padding(3);
            this.tab.Size = new System.Drawing.Size(867, 58);
            this.tab.TabIndex = 1;
            this.tab.Text = "添加前后缀";
            this.tab.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.label2.Location = new System.Drawing.Point(8, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(161, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "原名称为空时，默认修改全部";
            // 
            // cbAffixName
            // 
            this.cbAffixName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAffixName.FormattingEnabled = true;
            this.cbAffixName.Location = new System.Drawing.Point(55, 13);
            this.cbAffixName.Name = "cbAffixName";
            this.cbAffixName.Size = new System.Drawing.Size(260, 20);
            this.cbAffixName.TabIndex = 7;
            // 
            // lblAffix
            // 
            this.lblAffix.AutoSize = true;
            this.lblAffix.Location = new System.Drawing.Point(8, 17);
            this.lblAffix.Name = "lblAffix";
            this.lblAffix.Size = new System.Drawing.Size(41, 12);
            this.lblAffix.TabIndex = 6;
            this.lblAffix.Text = "原名称";
            // 
            // btnAffixModify
            // 
            this.btnAffixModify.Location = new System.Drawing.Point(695, 11);
            this.btnAffixModify.Name = "btnAffixModify";
            this.btnAffixModify.Size = new System.Drawing.Size(75, 25);
            this.btnAffixModify.TabIndex = 5;
            this.btnAffixModify.Text = "修改";
            this.btnAffixModify.UseVisualStyleBackColor = true;
            this.btnAffixModify.Click += new System.EventHandler(this.btnAffixModify_Click);
            // 
            // btnAffixPreview
            // 
            this.btnAffixPreview.Location = new System.Drawing.Point(614, 11);
            this.btnAffixPreview.Name = "btnAffixPreview";
            this.btnAffixPreview.Size = new System.Drawing.Size(75, 25);
            this.btnAffixPreview.TabIndex = 4;
            this.btnAffixPreview.Text = "预览";
            this.btnAffixPreview.UseVisualStyleBackColor = true;
            this.btnAffixPreview.Click += new System.EventHandler(this.btnAffixPreview_Click);
            // 
            // txtPostfix
            // 
            this.txtPostfix.Location = new System.Drawing.Point(501, 13);
            this.txtPostfix.Name = "txtPostfix";
            this.txtPostfix.Size = new System.Drawing.Size(100, 21);
            this.txtPostfix.TabIndex = 3;
            // 
            // lblPostFix
            // 
            this.lblPostFix.AutoSize = true;
            this.lblPostFix.Location = new System.Drawing.Point(468, 17);
            this.lblPostFix.Name = "lblPostFix";
            this.lblPostFix.Size = new System.Drawing.Size(35, 12);
            this.lblPostFix.TabIndex = 2;
            this.lblPostFix.Text = "后缀:";
            // 
            // txtPrefix
            // 
            this.txtPrefix.Location = new System.Drawing.Point(362, 13);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(100, 21);
            this.txtPrefix.TabIndex = 1;
            // 
            // labPrefix
            // 
            this.labPrefix.AutoSize = true;
            this.labPrefix.Location = new System.Drawing.Point(321, 17);
            this.labPrefix.Name = "labPrefix";
            this.labPrefix.Size = new System.Drawing.Size(35, 12);
            this.labPrefix.TabIndex = 0;
            this.labPrefix.Text = "前缀:";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.nudPartRep);
            this.tabPage1.Controls.Add(this.btnPartModify);
            this.tabPage1.Controls.Add(this.btnPartPreview);
            this.tabPage1.Controls.Add(this.chkReserver);
            this.tabPage1.Controls.Add(this.lblWei);
            this.tabPage1.Controls.Add(this.rbNext);
            this.tabPage1.Controls.Add(this.rbPrev);
            this.tabPage1.Controls.Add(this.txtSplit);
            this.tabPage1.Controls.Add(this.lblPartRep);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(867, 58);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "去除部分字符串";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // nudPartRep
            // 
            this.nudPartRep.Location = new System.Drawing.Point(255, 13);
            this.nudPartRep.Name = "nudPartRep";
            this.nudPartRep.Size = new System.Drawing.Size(53, 21);
            this.nudPartRep.TabIndex = 9;
            // 
            // btnPartModify
            // 
            this.btnPartModify.Location = new System.Drawing.Point(508, 11);
            this.btnPartModify.Name = "btnPartModify";
            this.btnPartModify.Size = new System.Drawing.Size(75, 25);
            this.btnPartModify.TabIndex = 8;
            this.btnPartModify.Text = "修改";
            this.btnPartModify.UseVisualStyleBackColor = true;
            this.btnPartModify.Click += new System.EventHandler(this.btnPartModify_Click);
            // 
            // btnPartPreview
            // 
            this.btnPartPreview.Location = new System.Drawing.Point(427, 11);
            this.btnPartPreview.Name = "btnPartPreview";
            this.btnPartPreview.Size = new System.Drawing.Size(75, 25);
            this.btnPartPreview.TabIndex = 7;
            this.btnPartPreview.Text = "预览";
            this.btnPartPreview.UseVisualStyleBackColor = true;
            this.btnPartPreview.Click += new System.EventHandler(this.btnPartPreview_Click);
            // 
            // chkReserver
            // 
            this.chkReserver.AutoSize = true;
            this.chkReserver.Checked = true;
            this.chkReserver.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReserver.Location = new System.Drawing.Point(314, 15);
            this.chkReserver.Name = "chkReserver";
            this.chkReserver.Size = new System.Drawing.Size(108, 16);
            this.chkReserver.TabIndex = 6;
            this.chkReserver.Text = "保留标记字符串";
            this.chkReserver.UseVisualStyleBackColor = true;
            // 
            // lblWei
            // 
            this.lblWei.AutoSize = true;
            this.lblWei.Location = new System.Drawing.Point(474, 17);
            this.lblWei.Name = "lblWei";
            this.lblWei.Size = new System.Drawing.Size(17, 12);
            this.lblWei.TabIndex = 5;
            this.lblWei.Text = "位";
            // 
            // rbNext
            // 
            this.rbNext.AutoSize = true;
            this.rbNext.Location = new System.Drawing.Point(201, 29);
            this.rbNext.Name = "rbNext";
            this.rbNext.Size = new System.Drawing.Size(47, 16);
            this.rbNext.TabIndex = 3;
            this.rbNext.Text = "之后";
            this.rbNext.UseVisualStyleBackColor = true;
            // 
            // rbPrev
            // 
            this.rbPrev.AutoSize = true;
            this.rbPrev.Checked = true;
            this.rbPrev.Location = new System.Drawing.Point(201, 7);
            this.rbPrev.Name = "rbPrev";
            this.rbPrev.Size = new System.Drawing.Size(47, 16);
            this.rbPrev.TabIndex = 2;
            this.rbPrev.TabStop = true;
            this.rbPrev.Text = "之前";
            this.rbPrev.UseVisualStyleBackColor = true;
            // 
            // txtSplit
            // 
            this.txtSplit.Location = new System.Drawing.Point(70, 13);
            this.txtSplit.Name = "txtSplit";
            this.txtSplit.Size = new System.Drawing.Size(125, 21);
            this.txtSplit.TabIndex = 1;
            // 
            // lblPartRep
            // 
            this.lblPartRep.AutoSize = true;
            this.lblPartRep.Location = new System.Drawing.Point(3, 17);
            this.lblPartRep.Name = "lblPartRep";
            this.lblPartRep.Size = new System.Drawing.Size(71, 12);
            this.lblPartRep.TabIndex = 0;
            this.lblPartRep.Text = "标记字符串:";
            // 
            // tabIncr
            // 
            this.tabIncr.Controls.Add(this.nudStart);
            this.tabIncr.Controls.Add(this.lblStart);
            this.tabIncr.Controls.Add(this.lblRemarkIncr);
            this.tabIncr.Controls.Add(this.btnIncrModify);
            this.tabIncr.Controls.Add(this.btnIncrPrivew);
            this.tabIncr.Controls.Add(this.nudIncr);
            this.tabIncr.Controls.Add(this.lblIncrem);
            this.tabIncr.Controls.Add(this.cbIncr);
            this.tabIncr.Controls.Add(this.lblIncr);
            this.tabIncr.Location = new System.Drawing.Point(4, 22);
            this.tabIncr.Name = "tabIncr";
            this.tabIncr.Padding = new System.Windows.Forms.Padding(3);
            this.tabIncr.Size = new System.Drawing.Size(867, 58);
            this.tabIncr.TabIndex = 3;
            this.tabIncr.Text = "递增";
            this.tabIncr.UseVisualStyleBackColor = true;
            // 
            // nudStart
            // 
            this.nudStart.Location = new System.Drawing.Point(366, 10);
            this.nudStart.Name = "nudStart";
            this.nudStart.Size = new System.Drawing.Size(49, 21);
            this.nudStart.TabIndex = 10;
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(320, 14);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(47, 12);
            this.lblStart.TabIndex = 9;
            this.lblStart.Text = "起始值:";
            // 
            // lblRemarkIncr
            // 
            this.lblRemarkIncr.AutoSize = true;
            this.lblRemarkIncr.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.lblRemarkIncr.Location = new System.Drawing.Point(8, 42);
            this.lblRemarkIncr.Name = "lblRemarkIncr";
            this.lblRemarkIncr.Size = new System.Drawing.Size(173, 12);
            this.lblRemarkIncr.TabIndex = 8;
            this.lblRemarkIncr.Text = "用英文大括号{XX001} 插入名称";
            // 
            // btnIncrModify
            // 
            this.btnIncrModify.Location = new System.Drawing.Point(617, 8);
            this.btnIncrModify.Name = "btnIncrModify";
            this.btnIncrModify.Size = new System.Drawing.Size(75, 25);
            this.btnIncrModify.TabIndex = 7;
            this.btnIncrModify.Text = "修改";
            this.btnIncrModify.UseVisualStyleBackColor = true;
            this.btnIncrModify.Click += new System.EventHandler(this.btnIncrModify_Click);
            // 
            // btnIncrPrivew
            // 
            this.btnIncrPrivew.Location = new System.Drawing.Point(536, 8);
            this.btnIncrPrivew.Name = "btnIncrPrivew";
            this.btnIncrPrivew.Size = new System.Drawing.Size(75, 25);
            this.btnIncrPrivew.TabIndex = 6;
            this.btnIncrPrivew.Text = "预览";
            this.btnIncrPrivew.UseVisualStyleBackColor = true;
            this.btnIncrPrivew.Click += new System.EventHandler(this.btnIncrPrivew_Click);
            // 
            // nudIncr
            // 
            this.nudIncr.Location = new System.Drawing.Point(459, 10);
            this.nudIncr.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudIncr.Name = "nudIncr";
            this.nudIncr.Size = new System.Drawing.Size(47, 21);
            this.nudIncr.TabIndex = 5;
            this.nudIncr.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblIncrem
            // 
            this.lblIncrem.AutoSize = true;
            this.lblIncrem.Location = new System.Drawing.Point(427, 14);
            this.lblIncrem.Name = "lblIncrem";
            this.lblIncrem.Size = new System.Drawing.Size(35, 12);
            this.lblIncrem.TabIndex = 2;
            this.lblIncrem.Text = "增量:";
            // 
            // cbIncr
            // 
            this.cbIncr.FormattingEnabled = true;
            this.cbIncr.Location = new System.Drawing.Point(54, 10);
            this.cbIncr.Name = "cbIncr";
            this.cbIncr.Size = new System.Drawing.Size(260, 20);
            this.cbIncr.TabIndex = 1;
            // 
            // lblIncr
            // 
            this.lblIncr.AutoSize = true;
            this.lblIncr.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblIncr.Location = new System.Drawing.Point(8, 14);
            this.lblIncr.Name = "lblIncr";
            this.lblIncr.Size = new System.Drawing.Size(53, 12);
            this.lblIncr.TabIndex = 0;
            this.lblIncr.Text = "字符串：";
            // 
            // tabProperty
            // 
            this.tabProperty.Controls.Add(this.groupBox1);
            this.tabProperty.Controls.Add(this.rbConfigure);
            this.tabProperty.Controls.Add(this.rbDefine);
            this.tabProperty.Controls.Add(this.lblRemarkProp);
            this.tabProperty.Controls.Add(this.chkcbProp);
            this.tabProperty.Controls.Add(this.btnPropModify);
            this.tabProperty.Controls.Add(this.btnPropPreivew);
            this.tabProperty.Controls.Add(this.lblPropoerty);
            this.tabProperty.Controls.Add(this.cbProp);
            this.tabProperty.Controls.Add(this.lblPropName);
            this.tabProperty.Location = new System.Drawing.Point(4, 22);
            this.tabProperty.Name = "tabProperty";
            this.tabProperty.Padding = new System.Windows.Forms.Padding(3);
            this.tabProperty.Size = new System.Drawing.Size(867, 58);
            this.tabProperty.TabIndex = 4;
            this.tabProperty.Text = "属性改名";
            this.tabProperty.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkPostProp);
            this.groupBox1.Controls.Add(this.chkPreProp);
            this.groupBox1.Location = new System.Drawing.Point(565, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(208, 54);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "当字符串为空时生效（不包含{}）";
            // 
            // chkPostProp
            // 
            this.chkPostProp.AutoSize = true;
            this.chkPostProp.Location = new System.Drawing.Point(112, 26);
            this.chkPostProp.Name = "chkPostProp";
            this.chkPostProp.Size = new System.Drawing.Size(84, 16);
            this.chkPostProp.TabIndex = 15;
            this.chkPostProp.Text = "原名称之后";
            this.chkPostProp.UseVisualStyleBackColor = true;
            // 
            // chkPreProp
            // 
            this.chkPreProp.AutoSize = true;
            this.chkPreProp.Location = new System.Drawing.Point(22, 26);
            this.chkPreProp.Name = "chkPreProp";
            this.chkPreProp.Size = new System.Drawing.Size(84, 16);
            this.chkPreProp.TabIndex = 14;
            this.chkPreProp.Text = "原名称之前";
            this.chkPreProp.UseVisualStyleBackColor = true;
            // 
            // rbConfigure
            // 
            this.rbConfigure.AutoSize = true;
            this.rbConfigure.Enabled = false;
            this.rbConfigure.Location = new System.Drawing.Point(494, 26);
            this.rbConfigure.Name = "rbConfigure";
            this.rbConfigure.Size = new System.Drawing.Size(71, 16);
            this.rbConfigure.TabIndex = 11;
            this.rbConfigure.Text = "配置特性";
            this.rbConfigure.UseVisualStyleBackColor = true;
            // 
            // rbDefine
            // 
            this.rbDefine.AutoSize = true;
            this.rbDefine.Checked = true;
            this.rbDefine.Enabled = false;
            this.rbDefine.Location = new System.Drawing.Point(494, 4);
            this.rbDefine.Name = "rbDefine";
            this.rbDefine.Size = new System.Drawing.Size(59, 16);
            this.rbDefine.TabIndex = 10;
            this.rbDefine.TabStop = true;
            this.rbDefine.Text = "自定义";
            this.rbDefine.UseVisualStyleBackColor = true;
            this.rbDefine.CheckedChanged += new System.EventHandler(this.rbDefine_CheckedChanged);
            // 
            // lblRemarkProp
            // 
            this.lblRemarkProp.AutoSize = true;
            this.lblRemarkProp.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.lblRemarkProp.Location = new System.Drawing.Point(9, 42);
            this.lblRemarkProp.Name = "lblRemarkProp";
            this.lblRemarkProp.Size = new System.Drawing.Size(365, 12);
            this.lblRemarkProp.TabIndex = 9;
            this.lblRemarkProp.Text = "用英文大括号{0} 插入属性的位置,使用数字0，1，2排序属性的位置";
            // 
            // chkcbProp
            // 
            checkBoxProperties1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkcbProp.CheckBoxProperties = checkBoxProperties1;
            this.chkcbProp.DisplayMemberSingleItem = "";
            this.chkcbProp.FormattingEnabled = true;
            this.chkcbProp.Location = new System.Drawing.Point(361, 11);
            this.chkcbProp.Name = "chkcbProp";
            this.chkcbProp.Size = new System.Drawing.Size(125, 20);
            this.chkcbProp.TabIndex = 5;
            // 
            // btnPropModify
            // 
            this.btnPropModify.Location = new System.Drawing.Point(779, 30);
            this.btnPropModify.Name = "btnPropModify";
            this.btnPropModify.Size = new System.Drawing.Size(75, 25);
            this.btnPropModify.TabIndex = 4;
            this.btnPropModify.Text = "修改";
            this.btnPropModify.UseVisualStyleBackColor = true;
            this.btnPropModify.Click += new System.EventHandler(this.btnPropModify_Click);
            // 
            // btnPropPreivew
            // 
            this.btnPropPreivew.Location = new System.Drawing.Point(779, 3);
            this.btnPropPreivew.Name = "btnPropPreivew";
            this.btnPropPreivew.Size = new System.Drawing.Size(75, 25);
            this.btnPropPreivew.TabIndex = 3;
            this.btnPropPreivew.Text = "预览";
            this.btnPropPreivew.UseVisualStyleBackColor = true;
            this.btnPropPreivew.Click += new System.EventHandler(this.btnPropPreivew_Click);
            // 
            // lblPropoerty
            // 
            this.lblPropoerty.AutoSize = true;
            this.lblPropoerty.Location = new System.Drawing.Point(320, 15);
            this.lblPropoerty.Name = "lblPropoerty";
            this.lblPropoerty.Size = new System.Drawing.Size(35, 12);
            this.lblPropoerty.TabIndex = 2;
            this.lblPropoerty.Text = "属性:";
            // 
            // cbProp
            // 
            this.cbProp.FormattingEnabled = true;
            this.cbProp.Location = new System.Drawing.Point(54, 11);
            this.cbProp.Name = "cbProp";
            this.cbProp.Size = new System.Drawing.Size(260, 20);
            this.cbProp.TabIndex = 1;
            this.cbProp.SelectedIndexChanged += new System.EventHandler(this.cbProp_SelectedIndexChanged);
            this.cbProp.TextChanged += new System.EventHandler(this.cbProp_TextChanged);
            // 
            // lblPropName
            // 
            this.lblPropName.AutoSize = true;
            this.lblPropName.Location = new System.Drawing.Point(8, 15);
            this.lblPropName.Name = "lblPropName";
            this.lblPropName.Size = new System.Drawing.Size(47, 12);
            this.lblPropName.TabIndex = 0;
            this.lblPropName.Text = "字符串:";
            // 
            // pnlHit
            // 
            this.pnlHit.Controls.Add(this.panel1);
            this.pnlHit.Controls.Add(this.lblHit);
            this.pnlHit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlHit.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlHit.Location = new System.Drawing.Point(0, 519);
            this.pnlHit.Name = "pnlHit";
            this.pnlHit.Size = new System.Drawing.Size(875, 38);
            this.pnlHit.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pbAssem);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(875, 15);
            this.panel1.TabIndex = 1;
            // 
            // pbAssem
            // 
            this.pbAssem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbAssem.Location = new System.Drawing.Point(0, 0);
            this.pbAssem.Name = "pbAssem";
            this.pbAssem.Size = new System.Drawing.Size(830, 15);
            this.pbAssem.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblBar);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(830, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(45, 15);
            this.panel2.TabIndex = 0;
            // 
            // lblBar
            // 
            this.lblBar.AutoSize = true;
            this.lblBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBar.Location = new System.Drawing.Point(0, 0);
            this.lblBar.Name = "lblBar";
            this.lblBar.Size = new System.Drawing.Size(21, 14);
            this.lblBar.TabIndex = 0;
            this.lblBar.Text = "0%";
            // 
            // lblHit
            // 
            this.lblHit.AutoSize = true;
            this.lblHit.ForeColor = System.Drawing.Color.Red;
            this.lblHit.Location = new System.Drawing.Point(3, 18);
            this.lblHit.Name = "lblHit";
            this.lblHit.Size = new System.Drawing.Size(77, 14);
            this.lblHit.TabIndex = 0;
            this.lblHit.Text = "显示信息：";
            this.lblHit.TextChanged += new System.EventHandler(this.lblHit_TextChanged);
            // 
            // tmHit
            // 
            this.tmHit.Interval = 30000;
            this.tmHit.Tick += new System.EventHandler(this.tmHit_Tick);
            // 
            // pnlClient
            // 
            this.pnlClient.Controls.Add(this.tvAsmTree);
            this.pnlClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClient.Location = new System.Drawing.Point(0, 129);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(875, 390);
            this.pnlClient.TabIndex = 8;
            // 
            // tvAsmTree
            // 
            treeListColumn1.AutoSizeMinSize = 0;
            treeListColumn1.EditEnable = false;
            treeListColumn1.HeaderFormat.BackColor = System.Drawing.Color.Aqua;
            treeListColumn1.Width = 235;
            treeListColumn2.AutoSizeMinSize = 0;
            treeListColumn2.EditEnable = true;
            treeListColumn2.HeaderFormat.BackColor = System.Drawing.Color.Aqua;
            treeListColumn2.HeaderFormat.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            treeListColumn2.Width = 50;
            treeListColumn3.AutoSizeMinSize = 0;
            treeListColumn3.EditEnable = true;
            treeListColumn3.HeaderFormat.BackColor = System.Drawing.Color.Aqua;
            treeListColumn3.Width = 235;
            treeListColumn4.AutoSizeMinSize = 0;
            treeListColumn4.EditEnable = false;
            treeListColumn4.HeaderFormat.BackColor = System.Drawing.Color.Aqua;
            treeListColumn4.Width = 130;
            treeListColumn5.AutoSizeMinSize = 0;
            treeListColumn5.EditEnable = false;
            treeListColumn5.HeaderFormat.BackColor = System.Drawing.Color.Aqua;
            treeListColumn5.Width = 235;
            this.tvAsmTree.Columns.AddRange(new CommonTools.TreeListColumn[] {
            treeListColumn1,
            treeListColumn2,
            treeListColumn3,
            treeListColumn4,
            treeListColumn5});
            this.tvAsmTree.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tvAsmTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvAsmTree.Images = null;
            this.tvAsmTree.Location = new System.Drawing.Point(0, 0);
            this.tvAsmTree.Name = "tvAsmTree";
            this.tvAsmTree.RowOptions.ItemHeight = 20;
            this.tvAsmTree.Size = new System.Drawing.Size(875, 390);
            this.tvAsmTree.TabIndex = 0;
            this.tvAsmTree.ViewOptions.Indent = 20;
            this.tvAsmTree.OnNodeContextAfterChanged += new CommonTools.TreeListView.NodeContextAfterChanged(this.tvAsmTree_OnNodeContextAfterChanged);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(875, 557);
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.pnlHit);
            this.Controls.Add(this.pnlSecondTop);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文件批量改名工具";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlSecondTop.ResumeLayout(false);
            this.tabTools.ResumeLayout(false);
            this.tabReplace.ResumeLayout(false);
            this.tabReplace.PerformLayout();
            this.tab.ResumeLayout(false);
            this.tab.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPartRep)).EndInit();
            this.tabIncr.ResumeLayout(false);
            this.tabIncr.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudIncr)).EndInit();
            this.tabProperty.ResumeLayout(false);
            this.tabProperty.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlHit.ResumeLayout(false);
            this.pnlHit.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlClient.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tvAsmTree)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnBrowser;
        private System.Windows.Forms.TextBox txtComponetPath;
        private System.Windows.Forms.Panel pnlSecondTop;
        private System.Windows.Forms.TabControl tabTools;
        private System.Windows.Forms.TabPage tabReplace;
        private System.Windows.Forms.Button btnRepModify;
        private System.Windows.Forms.TextBox txtNewRep;
        private System.Windows.Forms.Label lblNewRep;
        private System.Windows.Forms.ComboBox cbOldRep;
        private System.Windows.Forms.Label lblOldRep;
        private System.Windows.Forms.TabPage tab;
        private System.Windows.Forms.Label labPrefix;
        private System.Windows.Forms.Label lblPostFix;
        private System.Windows.Forms.TextBox txtPrefix;
        private System.Windows.Forms.Button btnAffixModify;
        private System.Windows.Forms.Button btnAffixPreview;
        private System.Windows.Forms.TextBox txtPostfix;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label lblWei;
        private System.Windows.Forms.RadioButton rbNext;
        private System.Windows.Forms.RadioButton rbPrev;
        private System.Windows.Forms.TextBox txtSplit;
        private System.Windows.Forms.Label lblPartRep;
        private System.Windows.Forms.Button btnPartPreview;
        private System.Windows.Forms.CheckBox chkReserver;
        private System.Windows.Forms.Button btnPartModify;
        private System.Windows.Forms.TabPage tabIncr;
        private System.Windows.Forms.Label lblIncrem;
        private System.Windows.Forms.ComboBox cbIncr;
        private System.Windows.Forms.Label lblIncr;
        private System.Windows.Forms.NumericUpDown nudIncr;
        private System.Windows.Forms.Button btnIncrModify;
        private System.Windows.Forms.Button btnIncrPrivew;
        private System.Windows.Forms.Button btnRepPreview;
        private System.Windows.Forms.ComboBox cbAffixName;
        private System.Windows.Forms.Label lblAffix;
        private System.Windows.Forms.NumericUpDown nudPartRep;
        private System.Windows.Forms.Label lblRemarkIncr;
        private System.Windows.Forms.NumericUpDown nudStart;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.Panel pnlHit;
        private System.Windows.Forms.Label lblHit;
        private System.Windows.Forms.Timer tmHit;
        private System.Windows.Forms.TabPage tabProperty;
        private System.Windows.Forms.Label lblPropName;
        private System.Windows.Forms.Label lblPropoerty;
        private System.Windows.Forms.ComboBox cbProp;
        private System.Windows.Forms.Button btnPropModify;
        private System.Windows.Forms.Button btnPropPreivew;
        private PresentationControls.CheckBoxComboBox chkcbProp;
        private System.Windows.Forms.Label lblRemarkProp;
        private System.Windows.Forms.RadioButton rbConfigure;
        private System.Windows.Forms.RadioButton rbDefine;
        private System.Windows.Forms.CheckBox chkPic;
        private System.Windows.Forms.Panel pnlClient;
        private CommonTools.TreeListView tvAsmTree;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ProgressBar pbAssem;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblBar;
        private System.Windows.Forms.CheckBox chkLog;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkPostProp;
        private System.Windows.Forms.CheckBox chkPreProp;
        private System.Windows.Forms.Label lblHelp;
    }
}
