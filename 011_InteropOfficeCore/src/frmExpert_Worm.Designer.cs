using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using Microsoft.Win32;

namespace Interop.Office.Core
{
 internal partial class frmExpert_Worm : System.Windows.Forms.Form
 {
  /// <summary>
  /// Builds all dialog controls; wiring here drives recalculation when parameter combos change.
  /// </summary>
  private void InitializeComponent()
  {
   this.tabGear = new System.Windows.Forms.TabControl();
   this.tabGeomerty = new System.Windows.Forms.TabPage();
   this.GroupBox3 = new System.Windows.Forms.GroupBox();
   this.txtea1 = new System.Windows.Forms.TextBox();
   this.label3 = new System.Windows.Forms.Label();
   this.txtB1 = new System.Windows.Forms.TextBox();
   this.txtb2_Angle = new System.Windows.Forms.TextBox();
   this.label9 = new System.Windows.Forms.Label();
   this.txtB2 = new System.Windows.Forms.TextBox();
   this.picWidth = new System.Windows.Forms.PictureBox();
   this.Label20 = new System.Windows.Forms.Label();
   this.Label19 = new System.Windows.Forms.Label();
   this.GroupBox1 = new System.Windows.Forms.GroupBox();
   this.label10 = new System.Windows.Forms.Label();
   this.cmbDir = new System.Windows.Forms.ComboBox();
   this.txti = new System.Windows.Forms.TextBox();
   this.txtGama = new System.Windows.Forms.TextBox();
   this.txta = new System.Windows.Forms.TextBox();
   this.label21 = new System.Windows.Forms.Label();
   this.cmbd1 = new System.Windows.Forms.ComboBox();
   this.label13 = new System.Windows.Forms.Label();
   this.label2 = new System.Windows.Forms.Label();
   this.label11 = new System.Windows.Forms.Label();
   this.label1 = new System.Windows.Forms.Label();
   this.label6 = new System.Windows.Forms.Label();
   this.label7 = new System.Windows.Forms.Label();
   this.numZ2 = new System.Windows.Forms.ComboBox();
   this.numZ1 = new System.Windows.Forms.ComboBox();
   this.cmbM = new System.Windows.Forms.ComboBox();
   this.cmbA = new System.Windows.Forms.ComboBox();
   this.Label4 = new System.Windows.Forms.Label();
   this.GroupBox2 = new System.Windows.Forms.GroupBox();
   this.btnCalPfP = new System.Windows.Forms.Button();
   this.PictureBox3 = new System.Windows.Forms.PictureBox();
   this.cmbFillet = new System.Windows.Forms.ComboBox();
   this.cmbHc = new System.Windows.Forms.ComboBox();
   this.cmbHa = new System.Windows.Forms.ComboBox();
   this.Label18 = new System.Windows.Forms.Label();
   this.Label17 = new System.Windows.Forms.Label();
   this.Label16 = new System.Windows.Forms.Label();
   this.Label15 = new System.Windows.Forms.Label();
   this.Label14 = new System.Windows.Forms.Label();
   this.GroupBox4 = new System.Windows.Forms.GroupBox();
   this.picCorrection = new System.Windows.Forms.PictureBox();
   this.textBox3 = new System.Windows.Forms.TextBox();
   this.txtX2 = new System.Windows.Forms.TextBox();
   this.txtX1 = new System.Windows.Forms.TextBox();
   this.label26 = new System.Windows.Forms.Label();
   this.label25 = new System.Windows.Forms.Label();
   this.Label23 = new System.Windows.Forms.Label();
   this.tabDimension = new System.Windows.Forms.TabPage();
   this.GroupBox5 = new System.Windows.Forms.GroupBox();
   this.txtSw = new System.Windows.Forms.TextBox();
   this.picDimension1 = new System.Windows.Forms.PictureBox();
   this.txtMd = new System.Windows.Forms.TextBox();
   this.txtDb = new System.Windows.Forms.TextBox();
   this.txtHcn = new System.Windows.Forms.TextBox();
   this.Label49 = new System.Windows.Forms.Label();
   this.txtDa = new System.Windows.Forms.TextBox();
   this.txtDf = new System.Windows.Forms.TextBox();
   this.btnGear2 = new System.Windows.Forms.Button();
   this.txtDn = new System.Windows.Forms.TextBox();
   this.txtSc = new System.Windows.Forms.TextBox();
   this.Label35 = new System.Windows.Forms.Label();
   this.txtDw = new System.Windows.Forms.TextBox();
   this.label85 = new System.Windows.Forms.Label();
   this.label47 = new System.Windows.Forms.Label();
   this.txtAg = new System.Windows.Forms.TextBox();
   this.Label34 = new System.Windows.Forms.Label();
   this.txtDm = new System.Windows.Forms.TextBox();
   this.picDimension3 = new System.Windows.Forms.PictureBox();
   this.btnGear1 = new System.Windows.Forms.Button();
   this.picIntl_M = new System.Windows.Forms.PictureBox();
   this.picIntl_D = new System.Windows.Forms.PictureBox();
   this.Label40 = new System.Windows.Forms.Label();
   this.label38 = new System.Windows.Forms.Label();
   this.Label53 = new System.Windows.Forms.Label();
   this.Label52 = new System.Windows.Forms.Label();
   this.Label51 = new System.Windows.Forms.Label();
   this.Label50 = new System.Windows.Forms.Label();
   this.Label48 = new System.Windows.Forms.Label();
   this.Label45 = new System.Windows.Forms.Label();
   this.textBox2 = new System.Windows.Forms.TextBox();
   this.txtPtb = new System.Windows.Forms.TextBox();
   this.txtPt = new System.Windows.Forms.TextBox();
   this.txtP = new System.Windows.Forms.TextBox();
   this.txtMt = new System.Windows.Forms.TextBox();
   this.txtBb = new System.Windows.Forms.TextBox();
   this.txtAt = new System.Windows.Forms.TextBox();
   this.label37 = new System.Windows.Forms.Label();
   this.txtS = new System.Windows.Forms.TextBox();
   this.label5 = new System.Windows.Forms.Label();
   this.Label44 = new System.Windows.Forms.Label();
   this.label8 = new System.Windows.Forms.Label();
   this.Label43 = new System.Windows.Forms.Label();
   this.Label42 = new System.Windows.Forms.Label();
   this.Label41 = new System.Windows.Forms.Label();
   this.Label39 = new System.Windows.Forms.Label();
   this.Label36 = new System.Windows.Forms.Label();
   this.tabTolerances = new System.Windows.Forms.TabPage();
   this.groupBox7 = new System.Windows.Forms.GroupBox();
   this.txtJ_jnmin = new System.Windows.Forms.TextBox();
   this.label100 = new System.Windows.Forms.Label();
   this.label61 = new System.Windows.Forms.Label();
   this.cmbJmin = new System.Windows.Forms.ComboBox();
   this.tabControl1 = new System.Windows.Forms.TabControl();
   this.tabPage1 = new System.Windows.Forms.TabPage();
   this.txtJ_F1ic = new System.Windows.Forms.TextBox();
   this.label29 = new System.Windows.Forms.Label();
   this.txtJ_Fpk = new System.Windows.Forms.TextBox();
   this.txtJ_Fr = new System.Windows.Forms.TextBox();
   this.txtJ_F2i = new System.Windows.Forms.TextBox();
   this.txtJ_Fi = new System.Windows.Forms.TextBox();
   this.txtJ_Fp = new System.Windows.Forms.TextBox();
   this.Label99 = new System.Windows.Forms.Label();
   this.Label55 = new System.Windows.Forms.Label();
   this.label27 = new System.Windows.Forms.Label();
   this.Label113 = new System.Windows.Forms.Label();
   this.Label112 = new System.Windows.Forms.Label();
   this.tabPage2 = new System.Windows.Forms.TabPage();
   this.label59 = new System.Windows.Forms.Label();
   this.txtJ2_f1ic = new System.Windows.Forms.TextBox();
   this.Label64 = new System.Windows.Forms.Label();
   this.txtJ2_fpt = new System.Windows.Forms.TextBox();
   this.Label56 = new System.Windows.Forms.Label();
   this.txtJ2_f2i = new System.Windows.Forms.TextBox();
   this.label119 = new System.Windows.Forms.Label();
   this.txtJ2_f1i = new System.Windows.Forms.TextBox();
   this.label117 = new System.Windows.Forms.Label();
   this.label54 = new System.Windows.Forms.Label();
   this.label12 = new System.Windows.Forms.Label();
   this.label57 = new System.Windows.Forms.Label();
   this.txtJ2_fh = new System.Windows.Forms.TextBox();
   this.label58 = new System.Windows.Forms.Label();
   this.txtJ2_fhL = new System.Windows.Forms.TextBox();
   this.txtJ2_fr = new System.Windows.Forms.TextBox();
   this.txtJ2_fpx = new System.Windows.Forms.TextBox();
   this.txtJ2_fpxL = new System.Windows.Forms.TextBox();
   this.tabPage3 = new System.Windows.Forms.TabPage();
   this.label65 = new System.Windows.Forms.Label();
   this.txtJ3_ff2 = new System.Windows.Forms.TextBox();
   this.label63 = new System.Windows.Forms.Label();
   this.txtJ3_ff1 = new System.Windows.Forms.TextBox();
   this.label62 = new System.Windows.Forms.Label();
   this.txtJ3_FE = new System.Windows.Forms.TextBox();
   this.txtJ3_fa = new System.Windows.Forms.TextBox();
   this.txtJ3_fx = new System.Windows.Forms.TextBox();
   this.label129 = new System.Windows.Forms.Label();
   this.label128 = new System.Windows.Forms.Label();
   this.GroupBox11 = new System.Windows.Forms.GroupBox();
   this.txtJ2_Ess1_deta = new System.Windows.Forms.TextBox();
   this.label101 = new System.Windows.Forms.Label();
   this.txtJ2_Ts2 = new System.Windows.Forms.TextBox();
   this.txtJ2_Ts1 = new System.Windows.Forms.TextBox();
   this.label98 = new System.Windows.Forms.Label();
   this.label66 = new System.Windows.Forms.Label();
   this.GroupBox6 = new System.Windows.Forms.GroupBox();
   this.Label60 = new System.Windows.Forms.Label();
   this.cmbGear1T1 = new System.Windows.Forms.ComboBox();
   this.cmbGear1T3 = new System.Windows.Forms.ComboBox();
   this.cmbGear1T2 = new System.Windows.Forms.ComboBox();
   this.Label107 = new System.Windows.Forms.Label();
   this.Label108 = new System.Windows.Forms.Label();
   this.Label109 = new System.Windows.Forms.Label();
   this.tabLoad = new System.Windows.Forms.TabPage();
   this.GearWorm_31 = new System.Windows.Forms.PictureBox();
   this.GroupBox10 = new System.Windows.Forms.GroupBox();
   this.label46 = new System.Windows.Forms.Label();
   this.Label96 = new System.Windows.Forms.Label();
   this.Label95 = new System.Windows.Forms.Label();
   this.Label94 = new System.Windows.Forms.Label();
   this.Label93 = new System.Windows.Forms.Label();
   this.Label92 = new System.Windows.Forms.Label();
   this.label31 = new System.Windows.Forms.Label();
   this.Label90 = new System.Windows.Forms.Label();
   this.Label89 = new System.Windows.Forms.Label();
   this.Label88 = new System.Windows.Forms.Label();
   this.Label87 = new System.Windows.Forms.Label();
   this.Label86 = new System.Windows.Forms.Label();
   this.textBox1 = new System.Windows.Forms.TextBox();
   this.txtV = new System.Windows.Forms.TextBox();
   this.txtFn = new System.Windows.Forms.TextBox();
   this.txtFa = new System.Windows.Forms.TextBox();
   this.txtFr = new System.Windows.Forms.TextBox();
   this.label24 = new System.Windows.Forms.Label();
   this.txtFt = new System.Windows.Forms.TextBox();
   this.Label84 = new System.Windows.Forms.Label();
   this.Label83 = new System.Windows.Forms.Label();
   this.Label82 = new System.Windows.Forms.Label();
   this.Label81 = new System.Windows.Forms.Label();
   this.Label80 = new System.Windows.Forms.Label();
   this.GroupBox9 = new System.Windows.Forms.GroupBox();
   this.Label79 = new System.Windows.Forms.Label();
   this.Label78 = new System.Windows.Forms.Label();
   this.Label77 = new System.Windows.Forms.Label();
   this.txtMk2 = new System.Windows.Forms.TextBox();
   this.txtMk1 = new System.Windows.Forms.TextBox();
   this.txtN2 = new System.Windows.Forms.TextBox();
   this.txtN1 = new System.Windows.Forms.TextBox();
   this.txtE = new System.Windows.Forms.TextBox();
   this.txtP2 = new System.Windows.Forms.TextBox();
   this.txtP1 = new System.Windows.Forms.TextBox();
   this.Label76 = new System.Windows.Forms.Label();
   this.Label75 = new System.Windows.Forms.Label();
   this.Label74 = new System.Windows.Forms.Label();
   this.Label73 = new System.Windows.Forms.Label();
   this.Label72 = new System.Windows.Forms.Label();
   this.Label71 = new System.Windows.Forms.Label();
   this.Label70 = new System.Windows.Forms.Label();
   this.Label69 = new System.Windows.Forms.Label();
   this.Label68 = new System.Windows.Forms.Label();
   this.Label67 = new System.Windows.Forms.Label();
   this.tabPage4 = new System.Windows.Forms.TabPage();
   this.groupBox19 = new System.Windows.Forms.GroupBox();
   this.GearWorm_43 = new System.Windows.Forms.PictureBox();
   this.groupBox18 = new System.Windows.Forms.GroupBox();
   this.label33 = new System.Windows.Forms.Label();
   this.GearWorm_42 = new System.Windows.Forms.PictureBox();
   this.groupBox17 = new System.Windows.Forms.GroupBox();
   this.label32 = new System.Windows.Forms.Label();
   this.GearWorm_41 = new System.Windows.Forms.PictureBox();
   this.tabPage5 = new System.Windows.Forms.TabPage();
   this.groupBox16 = new System.Windows.Forms.GroupBox();
   this.label30 = new System.Windows.Forms.Label();
   this.GearWorm_52 = new System.Windows.Forms.PictureBox();
   this.groupBox15 = new System.Windows.Forms.GroupBox();
   this.label22 = new System.Windows.Forms.Label();
   this.GearWorm_51 = new System.Windows.Forms.PictureBox();
   this.在线帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.pnlTop = new System.Windows.Forms.Panel();
   this.menuStrip1 = new System.Windows.Forms.MenuStrip();
   this.toolReport = new System.Windows.Forms.ToolStripMenuItem();
   this.toolCalculate = new System.Windows.Forms.ToolStripMenuItem();
   this.btnHelp = new System.Windows.Forms.ToolStripMenuItem();
   this.panel1 = new System.Windows.Forms.Panel();
   this.chkDIY = new System.Windows.Forms.CheckBox();
   this.btnOK1 = new System.Windows.Forms.Button();
   this.btnOK2 = new System.Windows.Forms.Button();
   this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
   this.helpProvider1 = new System.Windows.Forms.HelpProvider();
   this.tabGear.SuspendLayout();
   this.tabGeomerty.SuspendLayout();
   this.GroupBox3.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.picWidth)).BeginInit();
   this.GroupBox1.SuspendLayout();
   this.GroupBox2.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.PictureBox3)).BeginInit();
   this.GroupBox4.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.picCorrection)).BeginInit();
   this.tabDimension.SuspendLayout();
   this.GroupBox5.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.picDimension1)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.picDimension3)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.picIntl_M)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.picIntl_D)).BeginInit();
   this.tabTolerances.SuspendLayout();
   this.groupBox7.SuspendLayout();
   this.tabControl1.SuspendLayout();
   this.tabPage1.SuspendLayout();
   this.tabPage2.SuspendLayout();
   this.tabPage3.SuspendLayout();
   this.GroupBox11.SuspendLayout();
   this.GroupBox6.SuspendLayout();
   this.tabLoad.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_31)).BeginInit();
   this.GroupBox10.SuspendLayout();
   this.GroupBox9.SuspendLayout();
   this.tabPage4.SuspendLayout();
   this.groupBox19.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_43)).BeginInit();
   this.groupBox18.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_42)).BeginInit();
   this.groupBox17.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_41)).BeginInit();
   this.tabPage5.SuspendLayout();
   this.groupBox16.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_52)).BeginInit();
   this.groupBox15.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_51)).BeginInit();
   this.pnlTop.SuspendLayout();
   this.menuStrip1.SuspendLayout();
   this.panel1.SuspendLayout();
   this.SuspendLayout();
   // 
   // tabGear
   // 
   this.tabGear.Controls.Add(this.tabGeomerty);
   this.tabGear.Controls.Add(this.tabDimension);
   this.tabGear.Controls.Add(this.tabTolerances);
   this.tabGear.Controls.Add(this.tabLoad);
   this.tabGear.Controls.Add(this.tabPage4);
   this.tabGear.Controls.Add(this.tabPage5);
   this.tabGear.HotTrack = true;
   this.tabGear.Location = new System.Drawing.Point(0, 0);
   this.tabGear.Multiline = true;
   this.tabGear.Name = "tabGear";
   this.tabGear.SelectedIndex = 0;
   this.tabGear.Size = new System.Drawing.Size(686, 323);
   this.tabGear.TabIndex = 12;
   this.tabGear.Tag = "4";
   this.tabGear.SelectedIndexChanged += new System.EventHandler(this.tabGear_SelectedIndexChanged);
   // 
   // tabGeomerty
   // 
   this.tabGeomerty.Controls.Add(this.GroupBox3);
   this.tabGeomerty.Controls.Add(this.GroupBox1);
   this.tabGeomerty.Controls.Add(this.GroupBox2);
   this.tabGeomerty.Controls.Add(this.GroupBox4);
   this.tabGeomerty.Location = new System.Drawing.Point(4, 22);
   this.tabGeomerty.Name = "tabGeomerty";
   this.tabGeomerty.Size = new System.Drawing.Size(678, 297);
   this.tabGeomerty.TabIndex = 0;
   this.tabGeomerty.Text = "基本参数";
   this.tabGeomerty.UseVisualStyleBackColor = true;
   // 
   // GroupBox3
   // 
   this.GroupBox3.Controls.Add(this.txtea1);
   this.GroupBox3.Controls.Add(this.label3);
   this.GroupBox3.Controls.Add(this.txtB1);
   this.GroupBox3.Controls.Add(this.txtb2_Angle);
   this.GroupBox3.Controls.Add(this.label9);
   this.GroupBox3.Controls.Add(this.txtB2);
   this.GroupBox3.Controls.Add(this.picWidth);
   this.GroupBox3.Controls.Add(this.Label20);
   this.GroupBox3.Controls.Add(this.Label19);
   this.GroupBox3.Location = new System.Drawing.Point(339, 3);
   this.GroupBox3.Name = "GroupBox3";
   this.GroupBox3.Size = new System.Drawing.Size(334, 128);
   this.GroupBox3.TabIndex = 2;
   this.GroupBox3.TabStop = false;
   this.GroupBox3.Text = "齿宽";
   // 
   // txtea1
   // 
   this.txtea1.Location = new System.Drawing.Point(108, 95);
   this.txtea1.Name = "txtea1";
   this.txtea1.ReadOnly = true;
   this.txtea1.Size = new System.Drawing.Size(48, 21);
   this.txtea1.TabIndex = 37;
   this.txtea1.Text = "1";
   // 
   // label3
   // 
   this.label3.Location = new System.Drawing.Point(18, 98);
   this.label3.Name = "label3";
   this.label3.Size = new System.Drawing.Size(70, 15);
   this.label3.TabIndex = 36;
   this.label3.Text = "端面重合度";
   // 
   // txtB1
   // 
   this.txtB1.Location = new System.Drawing.Point(108, 15);
   this.txtB1.Name = "txtB1";
   this.txtB1.ReadOnly = true;
   this.txtB1.Size = new System.Drawing.Size(48, 21);
   this.txtB1.TabIndex = 33;
   this.txtB1.Text = "200";
   // 
   // txtb2_Angle
   // 
   this.txtb2_Angle.Location = new System.Drawing.Point(108, 68);
   this.txtb2_Angle.Name = "txtb2_Angle";
   this.txtb2_Angle.ReadOnly = true;
   this.txtb2_Angle.Size = new System.Drawing.Size(48, 21);
   this.txtb2_Angle.TabIndex = 31;
   this.txtb2_Angle.Text = "0.3";
   // 
   // label9
   // 
   this.label9.Location = new System.Drawing.Point(18, 19);
   this.label9.Name = "label9";
   this.label9.Size = new System.Drawing.Size(70, 15);
   this.label9.TabIndex = 32;
   this.label9.Text = "蜗杆齿宽b1";
   // 
   // txtB2
   // 
   this.txtB2.Location = new System.Drawing.Point(108, 42);
   this.txtB2.Name = "txtB2";
   this.txtB2.ReadOnly = true;
   this.txtB2.Size = new System.Drawing.Size(48, 21);
   this.txtB2.TabIndex = 29;
   this.txtB2.Text = "10";
   // 
   // picWidth
   // 
   this.picWidth.Image = global::WormGearAndWormDesign.Properties.Resources.g3_1;
   this.picWidth.Location = new System.Drawing.Point(238, 13);
   this.picWidth.Name = "picWidth";
   this.picWidth.Size = new System.Drawing.Size(85, 78);
   this.picWidth.TabIndex = 28;
   this.picWidth.TabStop = false;
   // 
   // Label20
   // 
   this.Label20.Location = new System.Drawing.Point(18, 72);
   this.Label20.Name = "Label20";
   this.Label20.Size = new System.Drawing.Size(84, 15);
   this.Label20.TabIndex = 2;
   this.Label20.Text = "蜗轮齿宽角θ";
   // 
   // Label19
   // 
   this.Label19.Location = new System.Drawing.Point(18, 46);
   this.Label19.Name = "Label19";
   this.Label19.Size = new System.Drawing.Size(70, 15);
   this.Label19.TabIndex = 1;
   this.Label19.Text = "蜗轮齿宽b2";
   // 
   // GroupBox1
   // 
   this.GroupBox1.Controls.Add(this.label10);
   this.GroupBox1.Controls.Add(this.cmbDir);
   this.GroupBox1.Controls.Add(this.txti);
   this.GroupBox1.Controls.Add(this.txtGama);
   this.GroupBox1.Controls.Add(this.txta);
   this.GroupBox1.Controls.Add(this.label21);
   this.GroupBox1.Controls.Add(this.cmbd1);
   this.GroupBox1.Controls.Add(this.label13);
   this.GroupBox1.Controls.Add(this.label2);
   this.GroupBox1.Controls.Add(this.label11);
   this.GroupBox1.Controls.Add(this.label1);
   this.GroupBox1.Controls.Add(this.label6);
   this.GroupBox1.Controls.Add(this.label7);
   this.GroupBox1.Controls.Add(this.numZ2);
   this.GroupBox1.Controls.Add(this.numZ1);
   this.GroupBox1.Controls.Add(this.cmbM);
   this.GroupBox1.Controls.Add(this.cmbA);
   this.GroupBox1.Controls.Add(this.Label4);
   this.GroupBox1.Location = new System.Drawing.Point(4, 3);
   this.GroupBox1.Name = "GroupBox1";
   this.GroupBox1.Size = new System.Drawing.Size(328, 188);
   this.GroupBox1.TabIndex = 4;
   this.GroupBox1.TabStop = false;
   this.GroupBox1.Text = "基本参数";
   // 
   // label10
   // 
   this.label10.AutoSize = true;
   this.label10.Location = new System.Drawing.Point(195, 134);
   this.label10.Name = "label10";
   this.label10.Size = new System.Drawing.Size(29, 12);
   this.label10.TabIndex = 63;
   this.label10.Text = "旋向";
   // 
   // cmbDir
   // 
   this.cmbDir.Items.AddRange(new object[] {
            "右旋",
            "左旋"});
   this.cmbDir.Location = new System.Drawing.Point(272, 130);
   this.cmbDir.Name = "cmbDir";
   this.cmbDir.Size = new System.Drawing.Size(50, 20);
   this.cmbDir.TabIndex = 62;
   this.cmbDir.Text = "右旋";
   // 
   // txti
   // 
   this.txti.Location = new System.Drawing.Point(122, 158);
   this.txti.Name = "txti";
   this.txti.ReadOnly = true;
   this.txti.Size = new System.Drawing.Size(61, 21);
   this.txti.TabIndex = 61;
   this.txti.Text = "28";
   // 
   // txtGama
   // 
   this.txtGama.Location = new System.Drawing.Point(122, 129);
   this.txtGama.Name = "txtGama";
   this.txtGama.ReadOnly = true;
   this.txtGama.Size = new System.Drawing.Size(61, 21);
   this.txtGama.TabIndex = 60;
   // 
   // txta
   // 
   this.txta.Location = new System.Drawing.Point(272, 158);
   this.txta.Name = "txta";
   this.txta.ReadOnly = true;
   this.txta.Size = new System.Drawing.Size(50, 21);
   this.txta.TabIndex = 59;
   // 
   // label21
   // 
   this.label21.AutoSize = true;
   this.label21.Location = new System.Drawing.Point(195, 161);
   this.label21.Name = "label21";
   this.label21.Size = new System.Drawing.Size(71, 12);
   this.label21.TabIndex = 58;
   this.label21.Text = "传动中心距a";
   // 
   // cmbd1
   // 
   this.cmbd1.FormattingEnabled = true;
   this.cmbd1.Items.AddRange(new object[] {
            "第一系列",
            "16",
            "18",
            "20",
            "22.4",
            "25",
            "28",
            "31.5",
            "35.5",
            "40",
            "45",
            "50",
            "56",
            "63",
            "71",
            "80",
            "90",
            "100",
            "112",
            "125",
            "140",
            "160",
            "180",
            "200",
            "224",
            "250",
            "280",
            "315",
            "355",
            "400",
            "第二系列",
            "15",
            "30",
            "38",
            "48",
            "53",
            "60",
            "67",
            "75",
            "85",
            "95",
            "106",
            "118",
            "132",
            "144",
            "170",
            "190",
            "300"});
   this.cmbd1.Location = new System.Drawing.Point(122, 48);
   this.cmbd1.Name = "cmbd1";
   this.cmbd1.Size = new System.Drawing.Size(61, 20);
   this.cmbd1.TabIndex = 57;
   this.cmbd1.Text = "22.4";
   this.cmbd1.SelectedValueChanged += new System.EventHandler(this.cmbd1_TextChanged);
   this.cmbd1.TextChanged += new System.EventHandler(this.cmbd1_TextChanged);
   this.cmbd1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbM_KeyPress);
   this.cmbd1.Leave += new System.EventHandler(this.cmbd1_Leave);
   // 
   // label13
   // 
   this.label13.AutoSize = true;
   this.label13.Location = new System.Drawing.Point(9, 52);
   this.label13.Name = "label13";
   this.label13.Size = new System.Drawing.Size(107, 12);
   this.label13.TabIndex = 56;
   this.label13.Text = "蜗杆分度圆直径 d1";
   // 
   // label2
   // 
   this.label2.AutoSize = true;
   this.label2.Location = new System.Drawing.Point(9, 133);
   this.label2.Name = "label2";
   this.label2.Size = new System.Drawing.Size(107, 12);
   this.label2.TabIndex = 51;
   this.label2.Text = "导程角         γ";
   // 
   // label11
   // 
   this.label11.AutoSize = true;
   this.label11.Location = new System.Drawing.Point(9, 106);
   this.label11.Name = "label11";
   this.label11.Size = new System.Drawing.Size(107, 12);
   this.label11.TabIndex = 50;
   this.label11.Text = "蜗轮齿数       Z2";
   // 
   // label1
   // 
   this.label1.AutoSize = true;
   this.label1.Location = new System.Drawing.Point(9, 79);
   this.label1.Name = "label1";
   this.label1.Size = new System.Drawing.Size(107, 12);
   this.label1.TabIndex = 49;
   this.label1.Tag = "一般取z1＝1-10，推荐 z1＝1，2，4，6。";
   this.label1.Text = "蜗杆头数       Z1";
   // 
   // label6
   // 
   this.label6.AutoSize = true;
   this.label6.Location = new System.Drawing.Point(9, 162);
   this.label6.Name = "label6";
   this.label6.Size = new System.Drawing.Size(113, 12);
   this.label6.TabIndex = 48;
   this.label6.Text = "传动比(齿数比)i(U)";
   // 
   // label7
   // 
   this.label7.AutoSize = true;
   this.label7.Location = new System.Drawing.Point(9, 25);
   this.label7.Name = "label7";
   this.label7.Size = new System.Drawing.Size(107, 12);
   this.label7.TabIndex = 47;
   this.label7.Text = "模数     ma1(mt2)";
   // 
   // numZ2
   // 
   this.numZ2.FormattingEnabled = true;
   this.numZ2.Items.AddRange(new object[] {
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59",
            "60",
            "61",
            "62",
            "63",
            "64",
            "65",
            "66",
            "67",
            "68",
            "69",
            "70"});
   this.numZ2.Location = new System.Drawing.Point(122, 102);
   this.numZ2.Name = "numZ2";
   this.numZ2.Size = new System.Drawing.Size(61, 20);
   this.numZ2.TabIndex = 44;
   this.numZ2.Text = "27";
   this.numZ2.SelectedValueChanged += new System.EventHandler(this.numZ2_TextChanged);
   this.numZ2.TextChanged += new System.EventHandler(this.numZ2_TextChanged);
   this.numZ2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbM_KeyPress);
   // 
   // numZ1
   // 
   this.numZ1.FormattingEnabled = true;
   this.numZ1.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "6"});
   this.numZ1.Location = new System.Drawing.Point(122, 75);
   this.numZ1.Name = "numZ1";
   this.numZ1.Size = new System.Drawing.Size(61, 20);
   this.numZ1.TabIndex = 43;
   this.numZ1.Text = "1";
   this.numZ1.SelectedValueChanged += new System.EventHandler(this.numZ1_TextChanged);
   this.numZ1.TextChanged += new System.EventHandler(this.numZ1_TextChanged);
   this.numZ1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbM_KeyPress);
   this.numZ1.Leave += new System.EventHandler(this.numZ1_Leave);
   // 
   // cmbM
   // 
   this.cmbM.Items.AddRange(new object[] {
            "第一系列",
            "1",
            "1.25",
            "1.6",
            "2",
            "2.5",
            "3.15",
            "4",
            "5",
            "6.3",
            "8",
            "10",
            "12.5",
            "16",
            "20",
            "25",
            "第二系列",
            "1.5",
            "3",
            "3.5",
            "4.5",
            "5.5",
            "6",
            "7",
            "12",
            "14"});
   this.cmbM.Location = new System.Drawing.Point(122, 22);
   this.cmbM.Name = "cmbM";
   this.cmbM.Size = new System.Drawing.Size(61, 20);
   this.cmbM.TabIndex = 18;
   this.cmbM.Text = "2.5";
   this.cmbM.SelectedValueChanged += new System.EventHandler(this.cmbM_TextChanged);
   this.cmbM.TextChanged += new System.EventHandler(this.cmbM_TextChanged);
   this.cmbM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbM_KeyPress);
   // 
   // cmbA
   // 
   this.cmbA.Items.AddRange(new object[] {
            "12",
            "15",
            "20",
            "25",
            "30"});
   this.cmbA.Location = new System.Drawing.Point(260, 21);
   this.cmbA.Name = "cmbA";
   this.cmbA.Size = new System.Drawing.Size(50, 20);
   this.cmbA.TabIndex = 14;
   this.cmbA.Text = "20";
   this.cmbA.SelectedValueChanged += new System.EventHandler(this.cmbA_TextChanged);
   this.cmbA.TextChanged += new System.EventHandler(this.cmbA_TextChanged);
   this.cmbA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbM_KeyPress);
   // 
   // Label4
   // 
   this.Label4.Location = new System.Drawing.Point(195, 25);
   this.Label4.Name = "Label4";
   this.Label4.Size = new System.Drawing.Size(63, 12);
   this.Label4.TabIndex = 3;
   this.Label4.Text = "压力角 α";
   // 
   // GroupBox2
   // 
   this.GroupBox2.Controls.Add(this.btnCalPfP);
   this.GroupBox2.Controls.Add(this.PictureBox3);
   this.GroupBox2.Controls.Add(this.cmbFillet);
   this.GroupBox2.Controls.Add(this.cmbHc);
   this.GroupBox2.Controls.Add(this.cmbHa);
   this.GroupBox2.Controls.Add(this.Label18);
   this.GroupBox2.Controls.Add(this.Label17);
   this.GroupBox2.Controls.Add(this.Label16);
   this.GroupBox2.Controls.Add(this.Label15);
   this.GroupBox2.Controls.Add(this.Label14);
   this.GroupBox2.Location = new System.Drawing.Point(3, 195);
   this.GroupBox2.Name = "GroupBox2";
   this.GroupBox2.Size = new System.Drawing.Size(328, 100);
   this.GroupBox2.TabIndex = 5;
   this.GroupBox2.TabStop = false;
   this.GroupBox2.Text = "单位齿尺寸";
    // 
    // btnCalPfP
    // 
    this.btnCalPfP.Location = new System.Drawing.Point(105, 71);
    this.btnCalPfP.Name = "btnCalPfP";
     this.btnCalPfP.Size = new System.Drawing.Size(16, 15);
     this.btnCalPfP.TabIndex = 28;
    // 
    // PictureBox3
    // 
     this.PictureBox3.Image = global::WormGearAndWormDesign.Properties.Resources.PictureBox3;
     this.PictureBox3.Location = new System.Drawing.Point(229, 13);
     this.PictureBox3.Name = "PictureBox3";
     this.PictureBox3.Size = new System.Drawing.Size(93, 84);
     this.PictureBox3.TabIndex = 27;
     this.PictureBox3.TabStop = false;
    // 
    // cmbFillet
    // 
    this.cmbFillet.Items.AddRange(new object[] {
            "0.15",
            "0.3",
            "0.4"});
    this.cmbFillet.Location = new System.Drawing.Point(136, 69);
    this.cmbFillet.Name = "cmbFillet";
    this.cmbFillet.Size = new System.Drawing.Size(72, 20);
    this.cmbFillet.TabIndex = 26;
   this.cmbFillet.Text = "0.3";
   this.cmbFillet.TextChanged += new System.EventHandler(this.cmbFillet_TextChanged);
    // 
    // cmbHc
    // 
    this.cmbHc.Items.AddRange(new object[] {
            "0.15",
            "0.25",
            "0.3"});
    this.cmbHc.Location = new System.Drawing.Point(136, 43);
    this.cmbHc.Name = "cmbHc";
    this.cmbHc.Size = new System.Drawing.Size(72, 20);
    this.cmbHc.TabIndex = 25;
   this.cmbHc.Text = "0.2";
   this.cmbHc.TextChanged += new System.EventHandler(this.cmbHc_TextChanged);
    // 
    // cmbHa
    // 
    this.cmbHa.Items.AddRange(new object[] {
            "0.8",
            "1"});
    this.cmbHa.Location = new System.Drawing.Point(136, 17);
    this.cmbHa.Name = "cmbHa";
    this.cmbHa.Size = new System.Drawing.Size(72, 20);
    this.cmbHa.TabIndex = 24;
   this.cmbHa.Text = "1";
   this.cmbHa.TextChanged += new System.EventHandler(this.cmbHa_TextChanged);
    // 
    // Label18
    // 
   this.Label18.Location = new System.Drawing.Point(104, 47);
    this.Label18.Name = "Label18";
   this.Label18.Size = new System.Drawing.Size(24, 16);
    this.Label18.TabIndex = 23;
    this.Label18.Text = "c*";
    // 
    // Label17
    // 
   this.Label17.Location = new System.Drawing.Point(104, 21);
    this.Label17.Name = "Label17";
   this.Label17.Size = new System.Drawing.Size(24, 16);
    this.Label17.TabIndex = 22;
    this.Label17.Text = "Ha*";
    // 
    // Label16
    // 
   this.Label16.Location = new System.Drawing.Point(8, 74);
    this.Label16.Name = "Label16";
   this.Label16.Size = new System.Drawing.Size(56, 15);
    this.Label16.TabIndex = 9;
   this.Label16.Text = "齿根圆角";
    // 
    // Label15
    // 
   this.Label15.Location = new System.Drawing.Point(8, 48);
    this.Label15.Name = "Label15";
   this.Label15.Size = new System.Drawing.Size(56, 15);
    this.Label15.TabIndex = 8;
   this.Label15.Text = "顶隙系数";
    // 
    // Label14
    // 
   this.Label14.Location = new System.Drawing.Point(8, 22);
    this.Label14.Name = "Label14";
   this.Label14.Size = new System.Drawing.Size(72, 15);
    this.Label14.TabIndex = 7;
   this.Label14.Text = "齿顶高系数";
    // 
    // GroupBox4
    // 
   this.GroupBox4.Controls.Add(this.picCorrection);
   this.GroupBox4.Controls.Add(this.textBox3);
   this.GroupBox4.Controls.Add(this.txtX2);
   this.GroupBox4.Controls.Add(this.txtX1);
   this.GroupBox4.Controls.Add(this.label26);
   this.GroupBox4.Controls.Add(this.label25);
   this.GroupBox4.Controls.Add(this.Label23);
   this.GroupBox4.Location = new System.Drawing.Point(339, 137);
   this.GroupBox4.Name = "GroupBox4";
   this.GroupBox4.Size = new System.Drawing.Size(334, 158);
   this.GroupBox4.TabIndex = 3;
   this.GroupBox4.TabStop = false;
   this.GroupBox4.Text = "变位系数";
    // 
    // picCorrection
    // 
     this.picCorrection.Image = global::WormGearAndWormDesign.Properties.Resources.g1_2;
     this.picCorrection.Location = new System.Drawing.Point(245, 28);
     this.picCorrection.Name = "picCorrection";
     this.picCorrection.Size = new System.Drawing.Size(73, 104);
     this.picCorrection.TabIndex = 28;
     this.picCorrection.TabStop = false;
   // 
   // textBox3
   // 
   this.textBox3.Location = new System.Drawing.Point(123, 95);
   this.textBox3.Name = "textBox3";
   this.textBox3.ReadOnly = true;
   this.textBox3.Size = new System.Drawing.Size(56, 21);
   this.textBox3.TabIndex = 15;
   this.textBox3.Text = "0";
   this.textBox3.TextChanged += new System.EventHandler(this.txtX2_TextChanged);
   // 
   // txtX2
   // 
   this.txtX2.Location = new System.Drawing.Point(123, 68);
   this.txtX2.Name = "txtX2";
   this.txtX2.Size = new System.Drawing.Size(56, 21);
   this.txtX2.TabIndex = 15;
   this.txtX2.Text = "0";
   this.txtX2.TextChanged += new System.EventHandler(this.txtX2_TextChanged);
   this.txtX2.Leave += new System.EventHandler(this.txtX2_Leave);
   // 
   // txtX1
   // 
   this.txtX1.Location = new System.Drawing.Point(123, 41);
   this.txtX1.Name = "txtX1";
   this.txtX1.ReadOnly = true;
   this.txtX1.Size = new System.Drawing.Size(56, 21);
   this.txtX1.TabIndex = 14;
   this.txtX1.Text = "0";
   // 
   // label26
   // 
   this.label26.Location = new System.Drawing.Point(19, 98);
   this.label26.Name = "label26";
   this.label26.Size = new System.Drawing.Size(84, 15);
   this.label26.TabIndex = 8;
   this.label26.Text = "总变位系数";
   // 
   // label25
   // 
   this.label25.Location = new System.Drawing.Point(19, 71);
   this.label25.Name = "label25";
   this.label25.Size = new System.Drawing.Size(84, 15);
   this.label25.TabIndex = 8;
   this.label25.Text = "蜗轮变位系数";
   // 
   // Label23
   // 
   this.Label23.Location = new System.Drawing.Point(19, 47);
   this.Label23.Name = "Label23";
   this.Label23.Size = new System.Drawing.Size(84, 15);
   this.Label23.TabIndex = 8;
   this.Label23.Text = "蜗杆变位系数";
   // 
   // tabDimension
   // 
   this.tabDimension.Controls.Add(this.GroupBox5);
   this.tabDimension.Controls.Add(this.label38);
   this.tabDimension.Controls.Add(this.Label53);
   this.tabDimension.Controls.Add(this.Label52);
   this.tabDimension.Controls.Add(this.Label51);
   this.tabDimension.Controls.Add(this.Label50);
   this.tabDimension.Controls.Add(this.Label48);
   this.tabDimension.Controls.Add(this.Label45);
   this.tabDimension.Controls.Add(this.textBox2);
   this.tabDimension.Controls.Add(this.txtPtb);
   this.tabDimension.Controls.Add(this.txtPt);
   this.tabDimension.Controls.Add(this.txtP);
   this.tabDimension.Controls.Add(this.txtMt);
   this.tabDimension.Controls.Add(this.txtBb);
   this.tabDimension.Controls.Add(this.txtAt);
   this.tabDimension.Controls.Add(this.label37);
   this.tabDimension.Controls.Add(this.txtS);
   this.tabDimension.Controls.Add(this.label5);
   this.tabDimension.Controls.Add(this.Label44);
   this.tabDimension.Controls.Add(this.label8);
   this.tabDimension.Controls.Add(this.Label43);
   this.tabDimension.Controls.Add(this.Label42);
   this.tabDimension.Controls.Add(this.Label41);
   this.tabDimension.Controls.Add(this.Label39);
   this.tabDimension.Controls.Add(this.Label36);
   this.tabDimension.Location = new System.Drawing.Point(4, 22);
   this.tabDimension.Name = "tabDimension";
   this.tabDimension.Size = new System.Drawing.Size(678, 297);
   this.tabDimension.TabIndex = 1;
   this.tabDimension.Text = "尺寸参数";
   this.tabDimension.UseVisualStyleBackColor = true;
   // 
   // GroupBox5
   // 
   this.GroupBox5.Controls.Add(this.txtSw);
   this.GroupBox5.Controls.Add(this.picDimension1);
   this.GroupBox5.Controls.Add(this.txtMd);
   this.GroupBox5.Controls.Add(this.txtDb);
   this.GroupBox5.Controls.Add(this.txtHcn);
   this.GroupBox5.Controls.Add(this.Label49);
   this.GroupBox5.Controls.Add(this.txtDa);
   this.GroupBox5.Controls.Add(this.txtDf);
   this.GroupBox5.Controls.Add(this.btnGear2);
   this.GroupBox5.Controls.Add(this.txtDn);
   this.GroupBox5.Controls.Add(this.txtSc);
   this.GroupBox5.Controls.Add(this.Label35);
   this.GroupBox5.Controls.Add(this.txtDw);
   this.GroupBox5.Controls.Add(this.label85);
   this.GroupBox5.Controls.Add(this.label47);
   this.GroupBox5.Controls.Add(this.txtAg);
   this.GroupBox5.Controls.Add(this.Label34);
   this.GroupBox5.Controls.Add(this.txtDm);
   this.GroupBox5.Controls.Add(this.picDimension3);
   this.GroupBox5.Controls.Add(this.btnGear1);
   this.GroupBox5.Controls.Add(this.picIntl_M);
   this.GroupBox5.Controls.Add(this.picIntl_D);
   this.GroupBox5.Controls.Add(this.Label40);
   this.GroupBox5.Location = new System.Drawing.Point(5, 6);
   this.GroupBox5.Name = "GroupBox5";
   this.GroupBox5.Size = new System.Drawing.Size(662, 186);
   this.GroupBox5.TabIndex = 31;
   this.GroupBox5.TabStop = false;
   this.GroupBox5.Text = "基本外形尺寸";
   // 
   // txtSw
   // 
   this.txtSw.Anchor = System.Windows.Forms.AnchorStyles.Left;
   this.txtSw.BackColor = System.Drawing.SystemColors.ScrollBar;
   this.txtSw.BorderStyle = System.Windows.Forms.BorderStyle.None;
   this.txtSw.Location = new System.Drawing.Point(53, 47);
   this.txtSw.Name = "txtSw";
   this.txtSw.ReadOnly = true;
   this.txtSw.Size = new System.Drawing.Size(64, 14);
   this.txtSw.TabIndex = 37;
   this.txtSw.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   // 
   // picDimension1
   // 
   this.picDimension1.Image = global::WormGearAndWormDesign.Properties.Resources.g1_3;
   this.picDimension1.Location = new System.Drawing.Point(21, 62);
   this.picDimension1.Name = "picDimension1";
   this.picDimension1.Size = new System.Drawing.Size(128, 64);
   this.picDimension1.TabIndex = 36;
   this.picDimension1.TabStop = false;
   // 
   // txtMd
   // 
   this.txtMd.Anchor = System.Windows.Forms.AnchorStyles.Left;
   this.txtMd.BackColor = System.Drawing.SystemColors.ScrollBar;
   this.txtMd.BorderStyle = System.Windows.Forms.BorderStyle.None;
   this.txtMd.Location = new System.Drawing.Point(209, 110);
   this.txtMd.Name = "txtMd";
   this.txtMd.ReadOnly = true;
   this.txtMd.Size = new System.Drawing.Size(64, 14);
   this.txtMd.TabIndex = 35;
   this.txtMd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   // 
   // txtDb
   // 
   this.txtDb.Anchor = System.Windows.Forms.AnchorStyles.Left;
   this.txtDb.BackColor = System.Drawing.SystemColors.ScrollBar;
   this.txtDb.BorderStyle = System.Windows.Forms.BorderStyle.None;
   this.txtDb.Location = new System.Drawing.Point(539, 17);
   this.txtDb.Name = "txtDb";
   this.txtDb.ReadOnly = true;
   this.txtDb.Size = new System.Drawing.Size(64, 14);
   this.txtDb.TabIndex = 33;
   this.txtDb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   // 
   // txtHcn
   // 
   this.txtHcn.Anchor = System.Windows.Forms.AnchorStyles.Left;
   this.txtHcn.BackColor = System.Drawing.SystemColors.ScrollBar;
   this.txtHcn.BorderStyle = System.Windows.Forms.BorderStyle.None;
   this.txtHcn.Location = new System.Drawing.Point(407, 61);
   this.txtHcn.Name = "txtHcn";
   this.txtHcn.ReadOnly = true;
   this.txtHcn.Size = new System.Drawing.Size(40, 14);
   this.txtHcn.TabIndex = 32;
   this.txtHcn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   // 
   // Label49
   // 
   this.Label49.Location = new System.Drawing.Point(176, 162);
   this.Label49.Name = "Label49";
   this.Label49.Size = new System.Drawing.Size(24, 16);
   this.Label49.TabIndex = 54;
   this.Label49.Text = "a";
   // 
   // txtDa
   // 
   this.txtDa.Anchor = System.Windows.Forms.AnchorStyles.Left;
   this.txtDa.BackColor = System.Drawing.SystemColors.ScrollBar;
   this.txtDa.BorderStyle = System.Windows.Forms.BorderStyle.None;
   this.txtDa.Location = new System.Drawing.Point(540, 128);
   this.txtDa.Name = "txtDa";
   this.txtDa.Size = new System.Drawing.Size(64, 14);
   this.txtDa.TabIndex = 30;
   this.txtDa.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   // 
   // txtDf
   // 
   this.txtDf.Anchor = System.Windows.Forms.AnchorStyles.Left;
   this.txtDf.BackColor = System.Drawing.SystemColors.ScrollBar;
   this.txtDf.BorderStyle = System.Windows.Forms.BorderStyle.None;
   this.txtDf.Location = new System.Drawing.Point(539, 89);
   this.txtDf.Name = "txtDf";
   this.txtDf.Size = new System.Drawing.Size(64, 14);
   this.txtDf.TabIndex = 29;
   this.txtDf.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   // 
   // btnGear2
   // 
   this.btnGear2.BackColor = System.Drawing.SystemColors.ActiveBorder;
   this.btnGear2.Location = new System.Drawing.Point(94, 17);
   this.btnGear2.Name = "btnGear2";
   this.btnGear2.Size = new System.Drawing.Size(80, 22);
   this.btnGear2.TabIndex = 1;
   this.btnGear2.Text = "蜗轮";
   this.btnGear2.UseVisualStyleBackColor = false;
   this.btnGear2.Click += new System.EventHandler(this.btnGear2_Click);
   // 
   // txtDn
   // 
   this.txtDn.Anchor = System.Windows.Forms.AnchorStyles.Left;
   this.txtDn.BackColor = System.Drawing.SystemColors.ScrollBar;
   this.txtDn.BorderStyle = System.Windows.Forms.BorderStyle.None;
   this.txtDn.Location = new System.Drawing.Point(539, 107);
   this.txtDn.Name = "txtDn";
   this.txtDn.ReadOnly = true;
   this.txtDn.Size = new System.Drawing.Size(64, 14);
   this.txtDn.TabIndex = 28;
   this.txtDn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   // 
   // txtSc
   // 
   this.txtSc.Anchor = System.Windows.Forms.AnchorStyles.Left;
   this.txtSc.BackColor = System.Drawing.SystemColors.ScrollBar;
   this.txtSc.BorderStyle = System.Windows.Forms.BorderStyle.None;
   this.txtSc.Location = new System.Drawing.Point(352, 23);
   this.txtSc.Name = "txtSc";
   this.txtSc.ReadOnly = true;
   this.txtSc.Size = new System.Drawing.Size(64, 14);
   this.txtSc.TabIndex = 27;
   this.txtSc.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   // 
   // Label35
   // 
   this.Label35.Location = new System.Drawing.Point(491, 164);
   this.Label35.Name = "Label35";
   this.Label35.Size = new System.Drawing.Size(24, 16);
   this.Label35.TabIndex = 16;
   this.Label35.Text = "dw";
   // 
   // txtDw
   // 
   this.txtDw.Location = new System.Drawing.Point(544, 159);
   this.txtDw.Name = "txtDw";
   this.txtDw.ReadOnly = true;
   this.txtDw.Size = new System.Drawing.Size(64, 21);
   this.txtDw.TabIndex = 15;
   this.txtDw.Text = "txtPitch";
   // 
   // label85
   // 
   this.label85.Location = new System.Drawing.Point(51, 137);
   this.label85.Name = "label85";
   this.label85.Size = new System.Drawing.Size(75, 16);
   this.label85.TabIndex = 14;
   this.label85.Text = "蜗轮公法线";
   // 
   // label47
   // 
   this.label47.Location = new System.Drawing.Point(207, 137);
   this.label47.Name = "label47";
   this.label47.Size = new System.Drawing.Size(70, 16);
   this.label47.TabIndex = 14;
   this.label47.Text = "蜗杆跨棒距";
   // 
   // txtAg
   // 
   this.txtAg.Location = new System.Drawing.Point(208, 159);
   this.txtAg.Name = "txtAg";
   this.txtAg.ReadOnly = true;
   this.txtAg.Size = new System.Drawing.Size(64, 21);
   this.txtAg.TabIndex = 46;
   this.txtAg.Text = "txtDw";
   // 
   // Label34
   // 
   this.Label34.Location = new System.Drawing.Point(336, 164);
   this.Label34.Name = "Label34";
   this.Label34.Size = new System.Drawing.Size(56, 16);
   this.Label34.TabIndex = 14;
   this.Label34.Text = "节圆直径";
   // 
   // txtDm
   // 
   this.txtDm.Location = new System.Drawing.Point(255, 19);
   this.txtDm.Name = "txtDm";
   this.txtDm.ReadOnly = true;
   this.txtDm.Size = new System.Drawing.Size(64, 21);
   this.txtDm.TabIndex = 13;
   this.txtDm.Text = "txtDimension";
   this.txtDm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
   // 
   // picDimension3
   // 
   this.picDimension3.Image = global::WormGearAndWormDesign.Properties.Resources.g1_4;
   this.picDimension3.Location = new System.Drawing.Point(333, 38);
   this.picDimension3.Name = "picDimension3";
   this.picDimension3.Size = new System.Drawing.Size(112, 96);
   this.picDimension3.TabIndex = 10;
   this.picDimension3.TabStop = false;
   // 
   // btnGear1
   // 
   this.btnGear1.Location = new System.Drawing.Point(8, 16);
   this.btnGear1.Name = "btnGear1";
   this.btnGear1.Size = new System.Drawing.Size(80, 22);
   this.btnGear1.TabIndex = 0;
   this.btnGear1.Text = "蜗杆";
   this.btnGear1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
   this.btnGear1.Click += new System.EventHandler(this.btnGear1_Click);
   // 
   // picIntl_M
   // 
   this.picIntl_M.Image = global::WormGearAndWormDesign.Properties.Resources.picInteralM;
   this.picIntl_M.Location = new System.Drawing.Point(178, 46);
   this.picIntl_M.Name = "picIntl_M";
   this.picIntl_M.Size = new System.Drawing.Size(136, 88);
   this.picIntl_M.TabIndex = 9;
   this.picIntl_M.TabStop = false;
   // 
   // picIntl_D
   // 
   this.picIntl_D.Image = global::WormGearAndWormDesign.Properties.Resources.picInternalD;
   this.picIntl_D.Location = new System.Drawing.Point(496, 32);
   this.picIntl_D.Name = "picIntl_D";
   this.picIntl_D.Size = new System.Drawing.Size(160, 112);
   this.picIntl_D.TabIndex = 26;
   this.picIntl_D.TabStop = false;
   // 
   // Label40
   // 
   this.Label40.Location = new System.Drawing.Point(8, 164);
   this.Label40.Name = "Label40";
   this.Label40.Size = new System.Drawing.Size(72, 16);
   this.Label40.TabIndex = 36;
   this.Label40.Text = "理论中心距";
   // 
   // label38
   // 
   this.label38.Location = new System.Drawing.Point(496, 252);
   this.label38.Name = "label38";
   this.label38.Size = new System.Drawing.Size(24, 16);
   this.label38.TabIndex = 58;
   this.label38.Text = "rf2";
   // 
   // Label53
   // 
   this.Label53.Location = new System.Drawing.Point(496, 277);
   this.Label53.Name = "Label53";
   this.Label53.Size = new System.Drawing.Size(24, 16);
   this.Label53.TabIndex = 58;
   this.Label53.Text = "dm2";
   // 
   // Label52
   // 
   this.Label52.Location = new System.Drawing.Point(181, 224);
   this.Label52.Name = "Label52";
   this.Label52.Size = new System.Drawing.Size(24, 16);
   this.Label52.TabIndex = 57;
   this.Label52.Text = "pbn";
   // 
  // Label51
   // 
   this.Label51.Location = new System.Drawing.Point(183, 275);
   this.Label51.Name = "Label51";
  this.Label51.Size = new System.Drawing.Size(24, 16);
  this.Label51.TabIndex = 56;
  this.Label51.Text = "px1";
   // 
   // Label50
   // 
   this.Label50.Location = new System.Drawing.Point(496, 225);
   this.Label50.Name = "Label50";
   this.Label50.Size = new System.Drawing.Size(47, 16);
   this.Label50.TabIndex = 55;
   this.Label50.Text = "da2max";
   // 
   // Label48
   // 
   this.Label48.Location = new System.Drawing.Point(181, 250);
   this.Label48.Name = "Label48";
   this.Label48.Size = new System.Drawing.Size(24, 16);
   this.Label48.TabIndex = 53;
   this.Label48.Text = "pz1";
   // 
  // Label45
  // 
   this.Label45.Location = new System.Drawing.Point(181, 200);
   this.Label45.Name = "Label45";
  this.Label45.Size = new System.Drawing.Size(24, 16);
  this.Label45.TabIndex = 51;
  this.Label45.Text = "γ'";
   // 
   // textBox2
   // 
   this.textBox2.Location = new System.Drawing.Point(549, 247);
   this.textBox2.Name = "textBox2";
   this.textBox2.ReadOnly = true;
   this.textBox2.Size = new System.Drawing.Size(64, 21);
   this.textBox2.TabIndex = 50;
   this.textBox2.Text = "txtPtb";
   // 
   // txtPtb
   // 
   this.txtPtb.Location = new System.Drawing.Point(549, 272);
   this.txtPtb.Name = "txtPtb";
   this.txtPtb.ReadOnly = true;
   this.txtPtb.Size = new System.Drawing.Size(64, 21);
   this.txtPtb.TabIndex = 50;
   this.txtPtb.Text = "txtPtb";
   // 
   // txtPt
   // 
   this.txtPt.Location = new System.Drawing.Point(213, 221);
   this.txtPt.Name = "txtPt";
   this.txtPt.ReadOnly = true;
   this.txtPt.Size = new System.Drawing.Size(64, 21);
   this.txtPt.TabIndex = 49;
   this.txtPt.Text = "txtPt";
   // 
   // txtP
   // 
   this.txtP.Location = new System.Drawing.Point(213, 273);
   this.txtP.Name = "txtP";
   this.txtP.ReadOnly = true;
   this.txtP.Size = new System.Drawing.Size(64, 21);
   this.txtP.TabIndex = 48;
   this.txtP.Text = "txtP";
   // 
   // txtMt
   // 
   this.txtMt.Location = new System.Drawing.Point(549, 221);
   this.txtMt.Name = "txtMt";
   this.txtMt.ReadOnly = true;
   this.txtMt.Size = new System.Drawing.Size(64, 21);
   this.txtMt.TabIndex = 47;
   this.txtMt.Text = "txtMt";
   // 
   // txtBb
   // 
   this.txtBb.Location = new System.Drawing.Point(213, 247);
   this.txtBb.Name = "txtBb";
   this.txtBb.ReadOnly = true;
   this.txtBb.Size = new System.Drawing.Size(64, 21);
   this.txtBb.TabIndex = 44;
   this.txtBb.Text = "txtBb";
   // 
   // txtAt
   // 
   this.txtAt.Location = new System.Drawing.Point(213, 195);
   this.txtAt.Name = "txtAt";
   this.txtAt.ReadOnly = true;
   this.txtAt.Size = new System.Drawing.Size(64, 21);
   this.txtAt.TabIndex = 41;
   this.txtAt.Text = "txtAt";
   // 
   // label37
   // 
   this.label37.Location = new System.Drawing.Point(341, 252);
   this.label37.Name = "label37";
   this.label37.Size = new System.Drawing.Size(111, 16);
   this.label37.TabIndex = 40;
   this.label37.Text = "蜗轮齿根圆弧半径";
   // 
   // txtS
   // 
   this.txtS.Location = new System.Drawing.Point(549, 197);
   this.txtS.Name = "txtS";
   this.txtS.ReadOnly = true;
   this.txtS.Size = new System.Drawing.Size(64, 21);
   this.txtS.TabIndex = 7;
   this.txtS.Text = "txtS";
   // 
   // label5
   // 
   this.label5.Location = new System.Drawing.Point(496, 202);
   this.label5.Name = "label5";
   this.label5.Size = new System.Drawing.Size(26, 16);
   this.label5.TabIndex = 5;
   this.label5.Text = "rg2";
   // 
   // Label44
   // 
   this.Label44.Location = new System.Drawing.Point(341, 277);
   this.Label44.Name = "Label44";
   this.Label44.Size = new System.Drawing.Size(111, 16);
   this.Label44.TabIndex = 40;
   this.Label44.Text = "蜗轮中圆直径";
   // 
   // label8
   // 
   this.label8.Location = new System.Drawing.Point(341, 200);
   this.label8.Name = "label8";
   this.label8.Size = new System.Drawing.Size(128, 16);
   this.label8.TabIndex = 3;
   this.label8.Text = "蜗轮咽喉母圆半径";
   // 
   // Label43
   // 
   this.Label43.Location = new System.Drawing.Point(13, 226);
   this.Label43.Name = "Label43";
   this.Label43.Size = new System.Drawing.Size(80, 16);
   this.Label43.TabIndex = 39;
   this.Label43.Text = "蜗杆法向基节";
   // 
  // Label42
   // 
   this.Label42.Location = new System.Drawing.Point(13, 277);
   this.Label42.Name = "Label42";
  this.Label42.Size = new System.Drawing.Size(87, 16);
  this.Label42.TabIndex = 38;
  this.Label42.Text = "蜗杆轴向齿距";
   // 
   // Label41
   // 
   this.Label41.Location = new System.Drawing.Point(341, 226);
   this.Label41.Name = "Label41";
   this.Label41.Size = new System.Drawing.Size(111, 16);
   this.Label41.TabIndex = 37;
   this.Label41.Text = "蜗轮最大外圆直径";
   // 
   // Label39
   // 
   this.Label39.Location = new System.Drawing.Point(13, 252);
   this.Label39.Name = "Label39";
   this.Label39.Size = new System.Drawing.Size(109, 16);
   this.Label39.TabIndex = 35;
   this.Label39.Text = "蜗杆螺旋线导程";
   // 
   // Label36
   // 
   this.Label36.Location = new System.Drawing.Point(13, 200);
   this.Label36.Name = "Label36";
   this.Label36.Size = new System.Drawing.Size(128, 16);
   this.Label36.TabIndex = 32;
   this.Label36.Text = "蜗杆节圆柱导程角";
   // 
    // tabTolerances
    // 
    this.tabTolerances.Controls.Add(this.groupBox7);
   this.tabTolerances.Controls.Add(this.tabControl1);
   this.tabTolerances.Controls.Add(this.GroupBox11);
   this.tabTolerances.Controls.Add(this.GroupBox6);
    this.tabTolerances.Location = new System.Drawing.Point(4, 22);
    this.tabTolerances.Name = "tabTolerances";
    this.tabTolerances.Size = new System.Drawing.Size(678, 297);
    this.tabTolerances.TabIndex = 2;
    this.tabTolerances.Text = "精度";
    this.tabTolerances.UseVisualStyleBackColor = true;
   this.tabTolerances.Click += new System.EventHandler(this.tabTolerances_Click);
   // 
   // groupBox7
   // 
   this.groupBox7.Controls.Add(this.txtJ_jnmin);
   this.groupBox7.Controls.Add(this.label100);
   this.groupBox7.Controls.Add(this.label61);
   this.groupBox7.Controls.Add(this.cmbJmin);
   this.groupBox7.Location = new System.Drawing.Point(8, 217);
   this.groupBox7.Name = "groupBox7";
   this.groupBox7.Size = new System.Drawing.Size(304, 74);
   this.groupBox7.TabIndex = 93;
   this.groupBox7.TabStop = false;
   this.groupBox7.Text = "侧隙";
   // 
   // txtJ_jnmin
   // 
   this.txtJ_jnmin.Location = new System.Drawing.Point(155, 48);
   this.txtJ_jnmin.Name = "txtJ_jnmin";
   this.txtJ_jnmin.ReadOnly = true;
   this.txtJ_jnmin.Size = new System.Drawing.Size(72, 21);
   this.txtJ_jnmin.TabIndex = 94;
   // 
   // label100
   // 
   this.label100.Location = new System.Drawing.Point(18, 51);
   this.label100.Name = "label100";
   this.label100.Size = new System.Drawing.Size(167, 13);
   this.label100.TabIndex = 93;
   this.label100.Text = "传动最小法向侧隙jnmin";
   // 
   // label61
   // 
   this.label61.Location = new System.Drawing.Point(18, 24);
   this.label61.Name = "label61";
   this.label61.Size = new System.Drawing.Size(84, 13);
   this.label61.TabIndex = 92;
   this.label61.Text = "侧隙种类：";
   // 
   // cmbJmin
   // 
   this.cmbJmin.Items.AddRange(new object[] {
            "h",
            "g",
            "f",
            "e",
            "d",
            "c",
            "b",
            "a"});
   this.cmbJmin.Location = new System.Drawing.Point(155, 21);
   this.cmbJmin.Name = "cmbJmin";
   this.cmbJmin.Size = new System.Drawing.Size(72, 20);
   this.cmbJmin.TabIndex = 88;
   this.cmbJmin.Text = "e";
    this.cmbJmin.TextChanged += new System.EventHandler(this.cmbJmin_TextChanged);
    // 
    // tabControl1
    // 
    this.tabControl1.Controls.Add(this.tabPage1);
    this.tabControl1.Controls.Add(this.tabPage2);
    this.tabControl1.Controls.Add(this.tabPage3);
    this.tabControl1.Location = new System.Drawing.Point(318, 6);
    this.tabControl1.Name = "tabControl1";
    this.tabControl1.SelectedIndex = 0;
    this.tabControl1.Size = new System.Drawing.Size(357, 288);
    this.tabControl1.TabIndex = 81;
   this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
    // 
    // tabPage1
    // 
   this.tabPage1.Controls.Add(this.txtJ_F1ic);
   this.tabPage1.Controls.Add(this.label29);
   this.tabPage1.Controls.Add(this.txtJ_Fpk);
   this.tabPage1.Controls.Add(this.txtJ_Fr);
   this.tabPage1.Controls.Add(this.txtJ_F2i);
   this.tabPage1.Controls.Add(this.txtJ_Fi);
   this.tabPage1.Controls.Add(this.txtJ_Fp);
   this.tabPage1.Controls.Add(this.Label99);
   this.tabPage1.Controls.Add(this.Label55);
   this.tabPage1.Controls.Add(this.label27);
   this.tabPage1.Controls.Add(this.Label113);
   this.tabPage1.Controls.Add(this.Label112);
    this.tabPage1.Location = new System.Drawing.Point(4, 22);
    this.tabPage1.Name = "tabPage1";
    this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
    this.tabPage1.Size = new System.Drawing.Size(349, 262);
    this.tabPage1.TabIndex = 0;
    this.tabPage1.Text = "公差组-Ⅰ组";
    this.tabPage1.UseVisualStyleBackColor = true;
    // 
    // txtJ_F1ic
    // 
   this.txtJ_F1ic.Location = new System.Drawing.Point(214, 161);
   this.txtJ_F1ic.Name = "txtJ_F1ic";
   this.txtJ_F1ic.ReadOnly = true;
    this.txtJ_F1ic.Size = new System.Drawing.Size(56, 21);
    this.txtJ_F1ic.TabIndex = 51;
    // 
    // label29
    // 
   this.label29.Location = new System.Drawing.Point(17, 164);
   this.label29.Name = "label29";
   this.label29.Size = new System.Drawing.Size(167, 13);
   this.label29.TabIndex = 50;
   this.label29.Text = "蜗轮副切向综合公差     F'ic";
    // 
    // txtJ_Fpk
    // 
   this.txtJ_Fpk.Location = new System.Drawing.Point(214, 73);
   this.txtJ_Fpk.Name = "txtJ_Fpk";
   this.txtJ_Fpk.ReadOnly = true;
    this.txtJ_Fpk.Size = new System.Drawing.Size(56, 21);
    this.txtJ_Fpk.TabIndex = 49;
    // 
    // txtJ_Fr
    // 
   this.txtJ_Fr.Location = new System.Drawing.Point(214, 102);
   this.txtJ_Fr.Name = "txtJ_Fr";
   this.txtJ_Fr.ReadOnly = true;
    this.txtJ_Fr.Size = new System.Drawing.Size(56, 21);
    this.txtJ_Fr.TabIndex = 47;
    // 
    // txtJ_F2i
    // 
   this.txtJ_F2i.Location = new System.Drawing.Point(214, 131);
   this.txtJ_F2i.Name = "txtJ_F2i";
   this.txtJ_F2i.ReadOnly = true;
    this.txtJ_F2i.Size = new System.Drawing.Size(56, 21);
    this.txtJ_F2i.TabIndex = 45;
    // 
    // txtJ_Fi
    // 
   this.txtJ_Fi.Location = new System.Drawing.Point(214, 14);
   this.txtJ_Fi.Name = "txtJ_Fi";
   this.txtJ_Fi.ReadOnly = true;
    this.txtJ_Fi.Size = new System.Drawing.Size(56, 21);
    this.txtJ_Fi.TabIndex = 41;
    // 
    // txtJ_Fp
    // 
   this.txtJ_Fp.Location = new System.Drawing.Point(214, 44);
   this.txtJ_Fp.Name = "txtJ_Fp";
   this.txtJ_Fp.ReadOnly = true;
    this.txtJ_Fp.Size = new System.Drawing.Size(56, 21);
    this.txtJ_Fp.TabIndex = 43;
    // 
    // Label99
    // 
   this.Label99.Location = new System.Drawing.Point(17, 18);
   this.Label99.Name = "Label99";
   this.Label99.Size = new System.Drawing.Size(204, 13);
   this.Label99.TabIndex = 21;
   this.Label99.Text = "蜗杆切向综合公差       ΔFi";
    // 
    // Label55
    // 
   this.Label55.Location = new System.Drawing.Point(17, 105);
   this.Label55.Name = "Label55";
   this.Label55.Size = new System.Drawing.Size(189, 15);
   this.Label55.TabIndex = 7;
   this.Label55.Text = "蜗轮齿圈径向跳动公差   ΔFr";
    // 
    // label27
    // 
   this.label27.Location = new System.Drawing.Point(17, 77);
   this.label27.Name = "label27";
   this.label27.Size = new System.Drawing.Size(204, 14);
   this.label27.TabIndex = 48;
   this.label27.Text = "蜗轮k个齿距累计公差    ΔFpk";
    // 
    // Label113
    // 
   this.Label113.Location = new System.Drawing.Point(17, 134);
   this.Label113.Name = "Label113";
   this.Label113.Size = new System.Drawing.Size(204, 13);
   this.Label113.TabIndex = 31;
   this.Label113.Text = "蜗轮径向综合公差       ΔF\"i";
    // 
    // Label112
    // 
   this.Label112.Location = new System.Drawing.Point(17, 47);
   this.Label112.Name = "Label112";
   this.Label112.Size = new System.Drawing.Size(206, 14);
   this.Label112.TabIndex = 32;
   this.Label112.Text = "蜗轮齿距累计公差       ΔFp";
    // 
    // tabPage2
    // 
   this.tabPage2.Controls.Add(this.label59);
   this.tabPage2.Controls.Add(this.txtJ2_f1ic);
   this.tabPage2.Controls.Add(this.Label64);
   this.tabPage2.Controls.Add(this.txtJ2_fpt);
   this.tabPage2.Controls.Add(this.Label56);
   this.tabPage2.Controls.Add(this.txtJ2_f2i);
   this.tabPage2.Controls.Add(this.label119);
   this.tabPage2.Controls.Add(this.txtJ2_f1i);
   this.tabPage2.Controls.Add(this.label117);
   this.tabPage2.Controls.Add(this.label54);
   this.tabPage2.Controls.Add(this.label12);
   this.tabPage2.Controls.Add(this.label57);
   this.tabPage2.Controls.Add(this.txtJ2_fh);
   this.tabPage2.Controls.Add(this.label58);
   this.tabPage2.Controls.Add(this.txtJ2_fhL);
   this.tabPage2.Controls.Add(this.txtJ2_fr);
   this.tabPage2.Controls.Add(this.txtJ2_fpx);
   this.tabPage2.Controls.Add(this.txtJ2_fpxL);
    this.tabPage2.Location = new System.Drawing.Point(4, 22);
    this.tabPage2.Name = "tabPage2";
    this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
    this.tabPage2.Size = new System.Drawing.Size(349, 262);
    this.tabPage2.TabIndex = 1;
    this.tabPage2.Text = "公差组-Ⅱ组";
    this.tabPage2.UseVisualStyleBackColor = true;
    // 
    // label59
    // 
   this.label59.Location = new System.Drawing.Point(17, 145);
   this.label59.Name = "label59";
   this.label59.Size = new System.Drawing.Size(186, 14);
   this.label59.TabIndex = 88;
   this.label59.Text = "蜗轮副切向综合公差     Δf'ic";
    // 
    // txtJ2_f1ic
    // 
   this.txtJ2_f1ic.Location = new System.Drawing.Point(217, 142);
   this.txtJ2_f1ic.Name = "txtJ2_f1ic";
   this.txtJ2_f1ic.ReadOnly = true;
    this.txtJ2_f1ic.Size = new System.Drawing.Size(56, 21);
    this.txtJ2_f1ic.TabIndex = 89;
    // 
    // Label64
    // 
   this.Label64.Location = new System.Drawing.Point(17, 17);
   this.Label64.Name = "Label64";
   this.Label64.Size = new System.Drawing.Size(186, 14);
   this.Label64.TabIndex = 55;
   this.Label64.Text = "蜗杆一转螺旋线公差     Δfh";
    // 
    // txtJ2_fpt
    // 
   this.txtJ2_fpt.Location = new System.Drawing.Point(217, 222);
   this.txtJ2_fpt.Name = "txtJ2_fpt";
   this.txtJ2_fpt.ReadOnly = true;
    this.txtJ2_fpt.Size = new System.Drawing.Size(56, 21);
    this.txtJ2_fpt.TabIndex = 87;
    // 
    // Label56
    // 
   this.Label56.Location = new System.Drawing.Point(17, 43);
   this.Label56.Name = "Label56";
   this.Label56.Size = new System.Drawing.Size(186, 14);
   this.Label56.TabIndex = 56;
   this.Label56.Text = "蜗杆螺旋线公差         ΔfhL";
    // 
    // txtJ2_f2i
    // 
   this.txtJ2_f2i.Location = new System.Drawing.Point(217, 194);
   this.txtJ2_f2i.Name = "txtJ2_f2i";
   this.txtJ2_f2i.ReadOnly = true;
    this.txtJ2_f2i.Size = new System.Drawing.Size(56, 21);
    this.txtJ2_f2i.TabIndex = 86;
    // 
    // label119
    // 
   this.label119.Location = new System.Drawing.Point(17, 119);
   this.label119.Name = "label119";
   this.label119.Size = new System.Drawing.Size(186, 14);
   this.label119.TabIndex = 64;
   this.label119.Text = "蜗杆齿槽径向跳动公差   Δfr";
    // 
    // txtJ2_f1i
    // 
   this.txtJ2_f1i.Location = new System.Drawing.Point(217, 168);
   this.txtJ2_f1i.Name = "txtJ2_f1i";
   this.txtJ2_f1i.ReadOnly = true;
    this.txtJ2_f1i.Size = new System.Drawing.Size(56, 21);
    this.txtJ2_f1i.TabIndex = 85;
    // 
    // label117
    // 
   this.label117.Location = new System.Drawing.Point(17, 95);
   this.label117.Name = "label117";
   this.label117.Size = new System.Drawing.Size(186, 14);
   this.label117.TabIndex = 63;
   this.label117.Text = "蜗杆轴向齿距累积公差   ΔfpxL";
    // 
    // label54
    // 
   this.label54.Location = new System.Drawing.Point(17, 173);
   this.label54.Name = "label54";
   this.label54.Size = new System.Drawing.Size(186, 14);
   this.label54.TabIndex = 84;
   this.label54.Text = "蜗轮一齿切向综合公差   Δf'i";
    // 
    // label12
    // 
   this.label12.Location = new System.Drawing.Point(17, 69);
   this.label12.Name = "label12";
   this.label12.Size = new System.Drawing.Size(186, 14);
   this.label12.TabIndex = 71;
   this.label12.Text = "蜗杆轴向齿距极限偏差   Δfpx";
    // 
    // label57
    // 
   this.label57.Location = new System.Drawing.Point(17, 199);
   this.label57.Name = "label57";
   this.label57.Size = new System.Drawing.Size(186, 14);
   this.label57.TabIndex = 82;
   this.label57.Text = "蜗轮一齿径向综合公差   Δf''i";
    // 
    // txtJ2_fh
    // 
   this.txtJ2_fh.Location = new System.Drawing.Point(217, 10);
   this.txtJ2_fh.Name = "txtJ2_fh";
   this.txtJ2_fh.ReadOnly = true;
    this.txtJ2_fh.Size = new System.Drawing.Size(56, 21);
    this.txtJ2_fh.TabIndex = 73;
    // 
    // label58
    // 
   this.label58.Location = new System.Drawing.Point(17, 225);
   this.label58.Name = "label58";
   this.label58.Size = new System.Drawing.Size(186, 14);
   this.label58.TabIndex = 83;
   this.label58.Text = "蜗轮齿距极限偏差       Δfpt";
    // 
    // txtJ2_fhL
    // 
   this.txtJ2_fhL.Location = new System.Drawing.Point(217, 36);
   this.txtJ2_fhL.Name = "txtJ2_fhL";
   this.txtJ2_fhL.ReadOnly = true;
    this.txtJ2_fhL.Size = new System.Drawing.Size(56, 21);
    this.txtJ2_fhL.TabIndex = 75;
    // 
    // txtJ2_fr
    // 
   this.txtJ2_fr.Location = new System.Drawing.Point(217, 114);
   this.txtJ2_fr.Name = "txtJ2_fr";
   this.txtJ2_fr.ReadOnly = true;
    this.txtJ2_fr.Size = new System.Drawing.Size(56, 21);
    this.txtJ2_fr.TabIndex = 81;
    // 
    // txtJ2_fpx
    // 
   this.txtJ2_fpx.Location = new System.Drawing.Point(217, 62);
   this.txtJ2_fpx.Name = "txtJ2_fpx";
   this.txtJ2_fpx.ReadOnly = true;
    this.txtJ2_fpx.Size = new System.Drawing.Size(56, 21);
    this.txtJ2_fpx.TabIndex = 77;
    // 
    // txtJ2_fpxL
    // 
   this.txtJ2_fpxL.Location = new System.Drawing.Point(217, 88);
   this.txtJ2_fpxL.Name = "txtJ2_fpxL";
   this.txtJ2_fpxL.ReadOnly = true;
    this.txtJ2_fpxL.Size = new System.Drawing.Size(56, 21);
    this.txtJ2_fpxL.TabIndex = 79;
    // 
    // tabPage3
    // 
   this.tabPage3.Controls.Add(this.label65);
   this.tabPage3.Controls.Add(this.txtJ3_ff2);
   this.tabPage3.Controls.Add(this.label63);
   this.tabPage3.Controls.Add(this.txtJ3_ff1);
   this.tabPage3.Controls.Add(this.label62);
   this.tabPage3.Controls.Add(this.txtJ3_FE);
   this.tabPage3.Controls.Add(this.txtJ3_fa);
   this.tabPage3.Controls.Add(this.txtJ3_fx);
   this.tabPage3.Controls.Add(this.label129);
   this.tabPage3.Controls.Add(this.label128);
    this.tabPage3.Location = new System.Drawing.Point(4, 22);
    this.tabPage3.Name = "tabPage3";
    this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
    this.tabPage3.Size = new System.Drawing.Size(349, 262);
    this.tabPage3.TabIndex = 2;
    this.tabPage3.Text = "公差组-Ⅲ组";
    this.tabPage3.UseVisualStyleBackColor = true;
    // 
    // label65
    // 
   this.label65.Location = new System.Drawing.Point(17, 141);
   this.label65.Name = "label65";
   this.label65.Size = new System.Drawing.Size(164, 13);
   this.label65.TabIndex = 62;
   this.label65.Text = "轴交角极限偏差      ΔF∑";
    // 
    // txtJ3_ff2
    // 
   this.txtJ3_ff2.Location = new System.Drawing.Point(211, 48);
   this.txtJ3_ff2.Name = "txtJ3_ff2";
   this.txtJ3_ff2.ReadOnly = true;
    this.txtJ3_ff2.Size = new System.Drawing.Size(56, 21);
    this.txtJ3_ff2.TabIndex = 61;
    // 
    // label63
    // 
   this.label63.AutoSize = true;
   this.label63.Location = new System.Drawing.Point(17, 51);
   this.label63.Name = "label63";
   this.label63.Size = new System.Drawing.Size(155, 12);
   this.label63.TabIndex = 60;
   this.label63.Text = "蜗轮齿形公差        Δff2";
    // 
    // txtJ3_ff1
    // 
   this.txtJ3_ff1.Location = new System.Drawing.Point(211, 18);
   this.txtJ3_ff1.Name = "txtJ3_ff1";
   this.txtJ3_ff1.ReadOnly = true;
    this.txtJ3_ff1.Size = new System.Drawing.Size(56, 21);
    this.txtJ3_ff1.TabIndex = 59;
    // 
    // label62
    // 
   this.label62.AutoSize = true;
   this.label62.Location = new System.Drawing.Point(17, 21);
   this.label62.Name = "label62";
   this.label62.Size = new System.Drawing.Size(155, 12);
   this.label62.TabIndex = 58;
   this.label62.Text = "蜗杆齿形公差        Δff1";
    // 
    // txtJ3_FE
    // 
   this.txtJ3_FE.Location = new System.Drawing.Point(212, 138);
   this.txtJ3_FE.Name = "txtJ3_FE";
   this.txtJ3_FE.ReadOnly = true;
    this.txtJ3_FE.Size = new System.Drawing.Size(56, 21);
    this.txtJ3_FE.TabIndex = 57;
    // 
    // txtJ3_fa
    // 
   this.txtJ3_fa.Location = new System.Drawing.Point(212, 78);
   this.txtJ3_fa.Name = "txtJ3_fa";
   this.txtJ3_fa.ReadOnly = true;
    this.txtJ3_fa.Size = new System.Drawing.Size(56, 21);
    this.txtJ3_fa.TabIndex = 55;
    // 
    // txtJ3_fx
    // 
   this.txtJ3_fx.Location = new System.Drawing.Point(212, 108);
   this.txtJ3_fx.Name = "txtJ3_fx";
   this.txtJ3_fx.ReadOnly = true;
    this.txtJ3_fx.Size = new System.Drawing.Size(56, 21);
    this.txtJ3_fx.TabIndex = 54;
    // 
    // label129
    // 
   this.label129.AutoSize = true;
   this.label129.Location = new System.Drawing.Point(17, 111);
   this.label129.Name = "label129";
   this.label129.Size = new System.Drawing.Size(149, 12);
   this.label129.TabIndex = 53;
   this.label129.Text = "中间平面极限偏差    Δfx";
    // 
    // label128
    // 
   this.label128.AutoSize = true;
   this.label128.Location = new System.Drawing.Point(17, 81);
   this.label128.Name = "label128";
   this.label128.Size = new System.Drawing.Size(149, 12);
   this.label128.TabIndex = 52;
   this.label128.Text = "中心距极限偏差      Δfa";
    // 
   // GroupBox11
   // 
   this.GroupBox11.Controls.Add(this.txtJ2_Ess1_deta);
   this.GroupBox11.Controls.Add(this.label101);
   this.GroupBox11.Controls.Add(this.txtJ2_Ts2);
   this.GroupBox11.Controls.Add(this.txtJ2_Ts1);
   this.GroupBox11.Controls.Add(this.label98);
   this.GroupBox11.Controls.Add(this.label66);
   this.GroupBox11.Location = new System.Drawing.Point(8, 99);
   this.GroupBox11.Name = "GroupBox11";
   this.GroupBox11.Size = new System.Drawing.Size(304, 112);
   this.GroupBox11.TabIndex = 77;
   this.GroupBox11.TabStop = false;
   this.GroupBox11.Text = "齿厚公差";
   // 
   // txtJ2_Ess1_deta
   // 
   this.txtJ2_Ess1_deta.Location = new System.Drawing.Point(155, 79);
   this.txtJ2_Ess1_deta.Name = "txtJ2_Ess1_deta";
   this.txtJ2_Ess1_deta.ReadOnly = true;
   this.txtJ2_Ess1_deta.Size = new System.Drawing.Size(72, 21);
   this.txtJ2_Ess1_deta.TabIndex = 67;
   // 
   // label101
   // 
   this.label101.Location = new System.Drawing.Point(18, 83);
   this.label101.Name = "label101";
   this.label101.Size = new System.Drawing.Size(137, 13);
   this.label101.TabIndex = 68;
   this.label101.Text = "Ess1中误差补偿部分EsΔ";
   // 
   // txtJ2_Ts2
   // 
   this.txtJ2_Ts2.Location = new System.Drawing.Point(155, 52);
   this.txtJ2_Ts2.Name = "txtJ2_Ts2";
   this.txtJ2_Ts2.ReadOnly = true;
   this.txtJ2_Ts2.Size = new System.Drawing.Size(72, 21);
   this.txtJ2_Ts2.TabIndex = 65;
   // 
   // txtJ2_Ts1
   // 
   this.txtJ2_Ts1.Location = new System.Drawing.Point(155, 22);
   this.txtJ2_Ts1.Name = "txtJ2_Ts1";
   this.txtJ2_Ts1.ReadOnly = true;
   this.txtJ2_Ts1.Size = new System.Drawing.Size(72, 21);
   this.txtJ2_Ts1.TabIndex = 64;
   // 
   // label98
   // 
   this.label98.AutoSize = true;
   this.label98.Location = new System.Drawing.Point(18, 25);
   this.label98.Name = "label98";
   this.label98.Size = new System.Drawing.Size(113, 12);
   this.label98.TabIndex = 63;
   this.label98.Text = "蜗杆齿厚公差   Ts1";
   // 
   // label66
   // 
   this.label66.Location = new System.Drawing.Point(18, 55);
   this.label66.Name = "label66";
   this.label66.Size = new System.Drawing.Size(164, 13);
   this.label66.TabIndex = 66;
   this.label66.Text = "蜗轮齿厚公差   Ts2";
   // 
   // GroupBox6
   // 
   this.GroupBox6.Controls.Add(this.Label60);
   this.GroupBox6.Controls.Add(this.cmbGear1T1);
   this.GroupBox6.Controls.Add(this.cmbGear1T3);
   this.GroupBox6.Controls.Add(this.cmbGear1T2);
   this.GroupBox6.Controls.Add(this.Label107);
   this.GroupBox6.Controls.Add(this.Label108);
   this.GroupBox6.Controls.Add(this.Label109);
   this.GroupBox6.Location = new System.Drawing.Point(8, 3);
   this.GroupBox6.Name = "GroupBox6";
   this.GroupBox6.Size = new System.Drawing.Size(304, 90);
   this.GroupBox6.TabIndex = 76;
   this.GroupBox6.TabStop = false;
   this.GroupBox6.Text = "公差组";
   // 
   // Label60
   // 
   this.Label60.Location = new System.Drawing.Point(178, 53);
   this.Label60.Name = "Label60";
   this.Label60.Size = new System.Drawing.Size(104, 20);
   this.Label60.TabIndex = 93;
   this.Label60.Text = "GB/T 10095-2001";
   this.Label60.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   // 
   // cmbGear1T1
   // 
   this.cmbGear1T1.ItemHeight = 12;
   this.cmbGear1T1.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8",
            "9"});
   this.cmbGear1T1.Location = new System.Drawing.Point(20, 53);
   this.cmbGear1T1.Name = "cmbGear1T1";
   this.cmbGear1T1.Size = new System.Drawing.Size(43, 20);
   this.cmbGear1T1.TabIndex = 90;
   this.cmbGear1T1.Text = "7";
   this.cmbGear1T1.TextChanged += new System.EventHandler(this.cmbGear1T1_TextChanged);
   // 
   // cmbGear1T3
   // 
   this.cmbGear1T3.ItemHeight = 12;
   this.cmbGear1T3.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8",
            "9"});
   this.cmbGear1T3.Location = new System.Drawing.Point(126, 53);
   this.cmbGear1T3.Name = "cmbGear1T3";
   this.cmbGear1T3.Size = new System.Drawing.Size(43, 20);
   this.cmbGear1T3.TabIndex = 92;
   this.cmbGear1T3.Text = "7";
   this.cmbGear1T3.TextChanged += new System.EventHandler(this.cmbGear1T3_TextChanged);
   // 
   // cmbGear1T2
   // 
   this.cmbGear1T2.ItemHeight = 12;
   this.cmbGear1T2.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8",
            "9"});
   this.cmbGear1T2.Location = new System.Drawing.Point(73, 53);
   this.cmbGear1T2.Name = "cmbGear1T2";
   this.cmbGear1T2.Size = new System.Drawing.Size(43, 20);
   this.cmbGear1T2.TabIndex = 91;
   this.cmbGear1T2.Text = "7";
   this.cmbGear1T2.TextChanged += new System.EventHandler(this.cmbGear1T2_TextChanged);
   // 
   // Label107
   // 
   this.Label107.Location = new System.Drawing.Point(130, 28);
   this.Label107.Name = "Label107";
   this.Label107.Size = new System.Drawing.Size(40, 15);
   this.Label107.TabIndex = 89;
   this.Label107.Text = "Ⅲ组";
   // 
   // Label108
   // 
   this.Label108.Location = new System.Drawing.Point(73, 28);
   this.Label108.Name = "Label108";
   this.Label108.Size = new System.Drawing.Size(40, 15);
   this.Label108.TabIndex = 88;
   this.Label108.Text = "Ⅱ组";
   // 
   // Label109
   // 
   this.Label109.Location = new System.Drawing.Point(16, 28);
   this.Label109.Name = "Label109";
   this.Label109.Size = new System.Drawing.Size(40, 15);
   this.Label109.TabIndex = 87;
   this.Label109.Text = "Ⅰ组";
   // 
   // tabLoad
   // 
   this.tabLoad.Controls.Add(this.GearWorm_31);
   this.tabLoad.Controls.Add(this.GroupBox10);
   this.tabLoad.Controls.Add(this.GroupBox9);
   this.tabLoad.Location = new System.Drawing.Point(4, 22);
   this.tabLoad.Name = "tabLoad";
   this.tabLoad.Size = new System.Drawing.Size(678, 297);
   this.tabLoad.TabIndex = 3;
   this.tabLoad.Text = "载荷";
   this.tabLoad.UseVisualStyleBackColor = true;
   // 
   // GearWorm_31
   // 
   this.GearWorm_31.Location = new System.Drawing.Point(373, 86);
   this.GearWorm_31.Name = "GearWorm_31";
   this.GearWorm_31.Size = new System.Drawing.Size(297, 205);
   this.GearWorm_31.TabIndex = 2;
   this.GearWorm_31.TabStop = false;
   // 
   // GroupBox10
   // 
   this.GroupBox10.Controls.Add(this.label46);
   this.GroupBox10.Controls.Add(this.Label96);
   this.GroupBox10.Controls.Add(this.Label95);
   this.GroupBox10.Controls.Add(this.Label94);
   this.GroupBox10.Controls.Add(this.Label93);
   this.GroupBox10.Controls.Add(this.Label92);
   this.GroupBox10.Controls.Add(this.label31);
   this.GroupBox10.Controls.Add(this.Label90);
   this.GroupBox10.Controls.Add(this.Label89);
   this.GroupBox10.Controls.Add(this.Label88);
   this.GroupBox10.Controls.Add(this.Label87);
   this.GroupBox10.Controls.Add(this.Label86);
   this.GroupBox10.Controls.Add(this.textBox1);
   this.GroupBox10.Controls.Add(this.txtV);
   this.GroupBox10.Controls.Add(this.txtFn);
   this.GroupBox10.Controls.Add(this.txtFa);
   this.GroupBox10.Controls.Add(this.txtFr);
   this.GroupBox10.Controls.Add(this.label24);
   this.GroupBox10.Controls.Add(this.txtFt);
   this.GroupBox10.Controls.Add(this.Label84);
   this.GroupBox10.Controls.Add(this.Label83);
   this.GroupBox10.Controls.Add(this.Label82);
   this.GroupBox10.Controls.Add(this.Label81);
   this.GroupBox10.Controls.Add(this.Label80);
   this.GroupBox10.Location = new System.Drawing.Point(10, 135);
   this.GroupBox10.Name = "GroupBox10";
   this.GroupBox10.Size = new System.Drawing.Size(354, 160);
   this.GroupBox10.TabIndex = 1;
   this.GroupBox10.TabStop = false;
   this.GroupBox10.Text = "受力";
   // 
   // label46
   // 
   this.label46.Location = new System.Drawing.Point(310, 138);
   this.label46.Name = "label46";
   this.label46.Size = new System.Drawing.Size(24, 16);
   this.label46.TabIndex = 46;
   this.label46.Text = "m/s";
   // 
   // Label96
   // 
   this.Label96.Location = new System.Drawing.Point(310, 113);
   this.Label96.Name = "Label96";
   this.Label96.Size = new System.Drawing.Size(24, 16);
   this.Label96.TabIndex = 46;
   this.Label96.Text = "m/s";
   // 
   // Label95
   // 
   this.Label95.Location = new System.Drawing.Point(310, 89);
   this.Label95.Name = "Label95";
   this.Label95.Size = new System.Drawing.Size(24, 16);
   this.Label95.TabIndex = 45;
   this.Label95.Text = "N";
   // 
   // Label94
   // 
   this.Label94.Location = new System.Drawing.Point(310, 65);
   this.Label94.Name = "Label94";
   this.Label94.Size = new System.Drawing.Size(24, 16);
   this.Label94.TabIndex = 44;
   this.Label94.Text = "N";
   // 
   // Label93
   // 
   this.Label93.Location = new System.Drawing.Point(310, 41);
   this.Label93.Name = "Label93";
   this.Label93.Size = new System.Drawing.Size(24, 16);
   this.Label93.TabIndex = 43;
   this.Label93.Text = "N";
   // 
   // Label92
   // 
   this.Label92.Location = new System.Drawing.Point(310, 17);
   this.Label92.Name = "Label92";
   this.Label92.Size = new System.Drawing.Size(24, 16);
   this.Label92.TabIndex = 42;
   this.Label92.Text = "N";
   // 
   // label31
   // 
   this.label31.Location = new System.Drawing.Point(206, 138);
   this.label31.Name = "label31";
   this.label31.Size = new System.Drawing.Size(24, 16);
   this.label31.TabIndex = 40;
   this.label31.Text = "v'";
   // 
   // Label90
   // 
   this.Label90.Location = new System.Drawing.Point(206, 113);
   this.Label90.Name = "Label90";
   this.Label90.Size = new System.Drawing.Size(24, 16);
   this.Label90.TabIndex = 40;
   this.Label90.Text = "v";
   // 
   // Label89
   // 
   this.Label89.Location = new System.Drawing.Point(206, 89);
   this.Label89.Name = "Label89";
   this.Label89.Size = new System.Drawing.Size(24, 16);
   this.Label89.TabIndex = 39;
   this.Label89.Text = "Fn";
   // 
   // Label88
   // 
   this.Label88.Location = new System.Drawing.Point(206, 67);
   this.Label88.Name = "Label88";
   this.Label88.Size = new System.Drawing.Size(24, 16);
   this.Label88.TabIndex = 38;
   this.Label88.Text = "Fx";
   // 
   // Label87
   // 
   this.Label87.Location = new System.Drawing.Point(206, 41);
   this.Label87.Name = "Label87";
   this.Label87.Size = new System.Drawing.Size(24, 16);
   this.Label87.TabIndex = 37;
   this.Label87.Text = "Fr";
   // 
   // Label86
   // 
   this.Label86.Location = new System.Drawing.Point(206, 17);
   this.Label86.Name = "Label86";
   this.Label86.Size = new System.Drawing.Size(24, 16);
   this.Label86.TabIndex = 36;
   this.Label86.Text = "Ft";
   // 
   // textBox1
   // 
   this.textBox1.Location = new System.Drawing.Point(238, 133);
   this.textBox1.Name = "textBox1";
   this.textBox1.ReadOnly = true;
   this.textBox1.Size = new System.Drawing.Size(64, 21);
   this.textBox1.TabIndex = 34;
   // 
   // txtV
   // 
   this.txtV.Location = new System.Drawing.Point(238, 108);
   this.txtV.Name = "txtV";
   this.txtV.ReadOnly = true;
   this.txtV.Size = new System.Drawing.Size(64, 21);
   this.txtV.TabIndex = 34;
   // 
   // txtFn
   // 
   this.txtFn.Location = new System.Drawing.Point(238, 84);
   this.txtFn.Name = "txtFn";
   this.txtFn.ReadOnly = true;
   this.txtFn.Size = new System.Drawing.Size(64, 21);
   this.txtFn.TabIndex = 33;
   // 
   // txtFa
   // 
   this.txtFa.Location = new System.Drawing.Point(238, 60);
   this.txtFa.Name = "txtFa";
   this.txtFa.ReadOnly = true;
   this.txtFa.Size = new System.Drawing.Size(64, 21);
   this.txtFa.TabIndex = 32;
   // 
   // txtFr
   // 
   this.txtFr.Location = new System.Drawing.Point(238, 36);
   this.txtFr.Name = "txtFr";
   this.txtFr.ReadOnly = true;
   this.txtFr.Size = new System.Drawing.Size(64, 21);
   this.txtFr.TabIndex = 31;
   // 
   // label24
   // 
   this.label24.Location = new System.Drawing.Point(6, 138);
   this.label24.Name = "label24";
   this.label24.Size = new System.Drawing.Size(71, 16);
   this.label24.TabIndex = 8;
   this.label24.Text = "节圆线速度";
   // 
   // txtFt
   // 
   this.txtFt.Location = new System.Drawing.Point(238, 12);
   this.txtFt.Name = "txtFt";
   this.txtFt.ReadOnly = true;
   this.txtFt.Size = new System.Drawing.Size(64, 21);
   this.txtFt.TabIndex = 30;
   // 
   // Label84
   // 
   this.Label84.Location = new System.Drawing.Point(6, 113);
   this.Label84.Name = "Label84";
   this.Label84.Size = new System.Drawing.Size(56, 16);
   this.Label84.TabIndex = 8;
   this.Label84.Text = "圆周速度";
   // 
   // Label83
   // 
   this.Label83.Location = new System.Drawing.Point(6, 89);
   this.Label83.Name = "Label83";
   this.Label83.Size = new System.Drawing.Size(48, 16);
   this.Label83.TabIndex = 7;
   this.Label83.Text = "法向力";
   // 
   // Label82
   // 
   this.Label82.Location = new System.Drawing.Point(6, 65);
   this.Label82.Name = "Label82";
   this.Label82.Size = new System.Drawing.Size(48, 16);
   this.Label82.TabIndex = 6;
   this.Label82.Text = "轴向力";
   // 
   // Label81
   // 
   this.Label81.Location = new System.Drawing.Point(6, 41);
   this.Label81.Name = "Label81";
   this.Label81.Size = new System.Drawing.Size(48, 16);
   this.Label81.TabIndex = 5;
   this.Label81.Text = "径向力";
   // 
   // Label80
   // 
   this.Label80.Location = new System.Drawing.Point(6, 17);
   this.Label80.Name = "Label80";
   this.Label80.Size = new System.Drawing.Size(56, 16);
   this.Label80.TabIndex = 4;
   this.Label80.Text = "切向力";
   // 
   // GroupBox9
   // 
   this.GroupBox9.Controls.Add(this.Label79);
   this.GroupBox9.Controls.Add(this.Label78);
   this.GroupBox9.Controls.Add(this.Label77);
   this.GroupBox9.Controls.Add(this.txtMk2);
   this.GroupBox9.Controls.Add(this.txtMk1);
   this.GroupBox9.Controls.Add(this.txtN2);
   this.GroupBox9.Controls.Add(this.txtN1);
   this.GroupBox9.Controls.Add(this.txtE);
   this.GroupBox9.Controls.Add(this.txtP2);
   this.GroupBox9.Controls.Add(this.txtP1);
   this.GroupBox9.Controls.Add(this.Label76);
   this.GroupBox9.Controls.Add(this.Label75);
   this.GroupBox9.Controls.Add(this.Label74);
   this.GroupBox9.Controls.Add(this.Label73);
   this.GroupBox9.Controls.Add(this.Label72);
   this.GroupBox9.Controls.Add(this.Label71);
   this.GroupBox9.Controls.Add(this.Label70);
   this.GroupBox9.Controls.Add(this.Label69);
   this.GroupBox9.Controls.Add(this.Label68);
   this.GroupBox9.Controls.Add(this.Label67);
   this.GroupBox9.Location = new System.Drawing.Point(8, 4);
   this.GroupBox9.Name = "GroupBox9";
   this.GroupBox9.Size = new System.Drawing.Size(355, 128);
   this.GroupBox9.TabIndex = 0;
   this.GroupBox9.TabStop = false;
   this.GroupBox9.Text = "载荷";
   // 
   // Label79
   // 
   this.Label79.Location = new System.Drawing.Point(312, 107);
   this.Label79.Name = "Label79";
   this.Label79.Size = new System.Drawing.Size(24, 16);
   this.Label79.TabIndex = 32;
   this.Label79.Text = "Nm";
   // 
   // Label78
   // 
   this.Label78.Location = new System.Drawing.Point(312, 84);
   this.Label78.Name = "Label78";
   this.Label78.Size = new System.Drawing.Size(24, 16);
   this.Label78.TabIndex = 31;
   this.Label78.Text = "rpm";
   // 
   // Label77
   // 
   this.Label77.Location = new System.Drawing.Point(312, 36);
   this.Label77.Name = "Label77";
   this.Label77.Size = new System.Drawing.Size(24, 16);
   this.Label77.TabIndex = 30;
   this.Label77.Text = "kW";
   // 
   // txtMk2
   // 
   this.txtMk2.Location = new System.Drawing.Point(240, 102);
   this.txtMk2.Name = "txtMk2";
   this.txtMk2.ReadOnly = true;
   this.txtMk2.Size = new System.Drawing.Size(64, 21);
   this.txtMk2.TabIndex = 29;
   // 
   // txtMk1
   // 
   this.txtMk1.Location = new System.Drawing.Point(173, 102);
   this.txtMk1.Name = "txtMk1";
   this.txtMk1.ReadOnly = true;
   this.txtMk1.Size = new System.Drawing.Size(64, 21);
   this.txtMk1.TabIndex = 28;
   // 
   // txtN2
   // 
   this.txtN2.Location = new System.Drawing.Point(240, 79);
   this.txtN2.Name = "txtN2";
   this.txtN2.ReadOnly = true;
   this.txtN2.Size = new System.Drawing.Size(64, 21);
   this.txtN2.TabIndex = 27;
   this.txtN2.Text = "35.714";
   // 
   // txtN1
   // 
   this.txtN1.Location = new System.Drawing.Point(173, 79);
   this.txtN1.Name = "txtN1";
   this.txtN1.Size = new System.Drawing.Size(64, 21);
   this.txtN1.TabIndex = 26;
   this.txtN1.TextChanged += new System.EventHandler(this.txtN1_TextChanged);
   // 
   // txtE
   // 
   this.txtE.Location = new System.Drawing.Point(208, 56);
   this.txtE.Name = "txtE";
   this.txtE.ReadOnly = true;
   this.txtE.Size = new System.Drawing.Size(64, 21);
   this.txtE.TabIndex = 25;
   // 
   // txtP2
   // 
   this.txtP2.Location = new System.Drawing.Point(240, 31);
   this.txtP2.Name = "txtP2";
   this.txtP2.ReadOnly = true;
   this.txtP2.Size = new System.Drawing.Size(64, 21);
   this.txtP2.TabIndex = 24;
   // 
   // txtP1
   // 
   this.txtP1.Location = new System.Drawing.Point(173, 31);
   this.txtP1.Name = "txtP1";
   this.txtP1.Size = new System.Drawing.Size(64, 21);
   this.txtP1.TabIndex = 23;
   this.txtP1.TextChanged += new System.EventHandler(this.txtP1_TextChanged);
   // 
   // Label76
   // 
   this.Label76.Location = new System.Drawing.Point(132, 107);
   this.Label76.Name = "Label76";
   this.Label76.Size = new System.Drawing.Size(24, 16);
   this.Label76.TabIndex = 22;
   this.Label76.Text = "Mk";
   // 
   // Label75
   // 
   this.Label75.Location = new System.Drawing.Point(132, 83);
   this.Label75.Name = "Label75";
   this.Label75.Size = new System.Drawing.Size(24, 16);
   this.Label75.TabIndex = 21;
   this.Label75.Text = "n";
   // 
   // Label74
   // 
   this.Label74.Location = new System.Drawing.Point(128, 58);
   this.Label74.Name = "Label74";
   this.Label74.Size = new System.Drawing.Size(24, 16);
   this.Label74.TabIndex = 20;
   this.Label74.Text = "η";
   // 
   // Label73
   // 
   this.Label73.Location = new System.Drawing.Point(131, 34);
   this.Label73.Name = "Label73";
   this.Label73.Size = new System.Drawing.Size(24, 16);
   this.Label73.TabIndex = 19;
   this.Label73.Text = "P";
   // 
   // Label72
   // 
   this.Label72.Location = new System.Drawing.Point(255, 12);
   this.Label72.Name = "Label72";
   this.Label72.Size = new System.Drawing.Size(33, 16);
   this.Label72.TabIndex = 18;
   this.Label72.Text = "蜗轮";
   // 
   // Label71
   // 
   this.Label71.Location = new System.Drawing.Point(191, 12);
   this.Label71.Name = "Label71";
   this.Label71.Size = new System.Drawing.Size(32, 16);
   this.Label71.TabIndex = 17;
   this.Label71.Text = "蜗杆";
   // 
   // Label70
   // 
   this.Label70.Location = new System.Drawing.Point(8, 106);
   this.Label70.Name = "Label70";
   this.Label70.Size = new System.Drawing.Size(56, 16);
   this.Label70.TabIndex = 3;
   this.Label70.Text = "传递转矩";
   // 
   // Label69
   // 
   this.Label69.Location = new System.Drawing.Point(10, 82);
   this.Label69.Name = "Label69";
   this.Label69.Size = new System.Drawing.Size(32, 16);
   this.Label69.TabIndex = 2;
   this.Label69.Text = "转速";
   // 
   // Label68
   // 
   this.Label68.Location = new System.Drawing.Point(9, 59);
   this.Label68.Name = "Label68";
   this.Label68.Size = new System.Drawing.Size(40, 16);
   this.Label68.TabIndex = 1;
   this.Label68.Text = "效率";
   // 
   // Label67
   // 
   this.Label67.Location = new System.Drawing.Point(8, 34);
   this.Label67.Name = "Label67";
   this.Label67.Size = new System.Drawing.Size(64, 16);
   this.Label67.TabIndex = 0;
   this.Label67.Text = "传递功率";
   // 
   // tabPage4
   // 
   this.tabPage4.Controls.Add(this.groupBox19);
   this.tabPage4.Controls.Add(this.groupBox18);
   this.tabPage4.Controls.Add(this.groupBox17);
   this.tabPage4.Location = new System.Drawing.Point(4, 22);
   this.tabPage4.Name = "tabPage4";
   this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
   this.tabPage4.Size = new System.Drawing.Size(678, 297);
   this.tabPage4.TabIndex = 4;
   this.tabPage4.Text = "润滑";
   this.tabPage4.UseVisualStyleBackColor = true;
   // 
   // groupBox19
   // 
   this.groupBox19.Controls.Add(this.GearWorm_43);
   this.groupBox19.Location = new System.Drawing.Point(551, 4);
   this.groupBox19.Name = "groupBox19";
   this.groupBox19.Size = new System.Drawing.Size(123, 290);
   this.groupBox19.TabIndex = 2;
   this.groupBox19.TabStop = false;
   this.groupBox19.Text = "润滑油量";
   // 
   // GearWorm_43
   // 
   this.GearWorm_43.Location = new System.Drawing.Point(3, 13);
   this.GearWorm_43.Name = "GearWorm_43";
   this.GearWorm_43.Size = new System.Drawing.Size(118, 280);
   this.GearWorm_43.TabIndex = 0;
   this.GearWorm_43.TabStop = false;
   // 
   // groupBox18
   // 
   this.groupBox18.Controls.Add(this.label33);
   this.groupBox18.Controls.Add(this.GearWorm_42);
   this.groupBox18.Location = new System.Drawing.Point(263, 4);
   this.groupBox18.Name = "groupBox18";
   this.groupBox18.Size = new System.Drawing.Size(285, 293);
   this.groupBox18.TabIndex = 1;
   this.groupBox18.TabStop = false;
   this.groupBox18.Text = "润滑油粘度及给油方法";
   // 
   // label33
   // 
   this.label33.AutoSize = true;
   this.label33.Location = new System.Drawing.Point(6, 16);
   this.label33.Name = "label33";
   this.label33.Size = new System.Drawing.Size(281, 60);
   this.label33.TabIndex = 1;
   this.label33.Text = "对于闭式传动，常用的润滑油粘度及给油方法见表；\r\n对于开式传动，则采用粘度较高的齿轮油或润滑旨。\r\n如果采用喷油润滑，喷油嘴要对准蜗杆啮入端；蜗\r\n" +
       "杆正反转时，两边都要装有喷油嘴，而且要控制一\r\n定的油压。";
   // 
   // GearWorm_42
   // 
   this.GearWorm_42.Location = new System.Drawing.Point(6, 79);
   this.GearWorm_42.Name = "GearWorm_42";
   this.GearWorm_42.Size = new System.Drawing.Size(275, 208);
   this.GearWorm_42.TabIndex = 0;
   this.GearWorm_42.TabStop = false;
   // 
   // groupBox17
   // 
   this.groupBox17.Controls.Add(this.label32);
   this.groupBox17.Controls.Add(this.GearWorm_41);
   this.groupBox17.Location = new System.Drawing.Point(3, 4);
   this.groupBox17.Name = "groupBox17";
   this.groupBox17.Size = new System.Drawing.Size(256, 294);
   this.groupBox17.TabIndex = 0;
   this.groupBox17.TabStop = false;
   this.groupBox17.Text = "润滑油";
   // 
   // label32
   // 
   this.label32.AutoSize = true;
   this.label32.Location = new System.Drawing.Point(7, 16);
   this.label32.Name = "label32";
   this.label32.Size = new System.Drawing.Size(173, 12);
   this.label32.TabIndex = 1;
   this.label32.Text = "钢蜗杆配青铜蜗轮常用润滑油：";
   // 
   // GearWorm_41
   // 
   this.GearWorm_41.Location = new System.Drawing.Point(3, 31);
   this.GearWorm_41.Name = "GearWorm_41";
   this.GearWorm_41.Size = new System.Drawing.Size(250, 260);
   this.GearWorm_41.TabIndex = 0;
   this.GearWorm_41.TabStop = false;
   // 
   // tabPage5
   // 
   this.tabPage5.Controls.Add(this.groupBox16);
   this.tabPage5.Controls.Add(this.groupBox15);
   this.tabPage5.Location = new System.Drawing.Point(4, 22);
   this.tabPage5.Name = "tabPage5";
   this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
   this.tabPage5.Size = new System.Drawing.Size(678, 297);
   this.tabPage5.TabIndex = 5;
   this.tabPage5.Text = "结构";
   this.tabPage5.UseVisualStyleBackColor = true;
   // 
   // groupBox16
   // 
   this.groupBox16.Controls.Add(this.label30);
   this.groupBox16.Controls.Add(this.GearWorm_52);
   this.groupBox16.Location = new System.Drawing.Point(8, 128);
   this.groupBox16.Name = "groupBox16";
   this.groupBox16.Size = new System.Drawing.Size(662, 180);
   this.groupBox16.TabIndex = 1;
   this.groupBox16.TabStop = false;
   this.groupBox16.Text = "蜗轮结构";
   // 
   // label30
   // 
   this.label30.AutoSize = true;
   this.label30.Location = new System.Drawing.Point(22, 56);
   this.label30.Name = "label30";
   this.label30.Size = new System.Drawing.Size(293, 36);
   this.label30.TabIndex = 1;
   this.label30.Text = "蜗轮常采用组合结构，由齿冠和齿芯组成。\r\n联结方式有：铸造联结、过盈配合联结和螺栓联接，\r\n结构分别见下图。蜗轮只有在低速轻载时采用整体式。";
   // 
   // GearWorm_52
   // 
   this.GearWorm_52.Location = new System.Drawing.Point(332, 16);
   this.GearWorm_52.Name = "GearWorm_52";
   this.GearWorm_52.Size = new System.Drawing.Size(324, 146);
   this.GearWorm_52.TabIndex = 0;
   this.GearWorm_52.TabStop = false;
   // 
   // groupBox15
   // 
   this.groupBox15.Controls.Add(this.label22);
   this.groupBox15.Controls.Add(this.GearWorm_51);
   this.groupBox15.Location = new System.Drawing.Point(6, 5);
   this.groupBox15.Name = "groupBox15";
   this.groupBox15.Size = new System.Drawing.Size(664, 120);
   this.groupBox15.TabIndex = 0;
   this.groupBox15.TabStop = false;
   this.groupBox15.Text = "蜗杆结构";
   // 
   // label22
   // 
   this.label22.AutoSize = true;
   this.label22.Location = new System.Drawing.Point(24, 42);
   this.label22.Name = "label22";
   this.label22.Size = new System.Drawing.Size(125, 36);
   this.label22.TabIndex = 1;
   this.label22.Text = "蜗杆通常与轴为一体，\r\n采用车制或铣制，\r\n结构分别见右图";
   // 
   // GearWorm_51
   // 
   this.GearWorm_51.Location = new System.Drawing.Point(230, 16);
   this.GearWorm_51.Name = "GearWorm_51";
   this.GearWorm_51.Size = new System.Drawing.Size(427, 98);
   this.GearWorm_51.TabIndex = 0;
   this.GearWorm_51.TabStop = false;
   // 
   // 在线帮助ToolStripMenuItem
   // 
   this.在线帮助ToolStripMenuItem.Name = "在线帮助ToolStripMenuItem";
   this.在线帮助ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
   this.在线帮助ToolStripMenuItem.Text = "在线帮助";
   // 
   // pnlTop
   // 
   this.pnlTop.Controls.Add(this.menuStrip1);
   this.pnlTop.Controls.Add(this.panel1);
   this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
   this.pnlTop.Location = new System.Drawing.Point(0, 0);
   this.pnlTop.Name = "pnlTop";
   this.pnlTop.Size = new System.Drawing.Size(686, 382);
   this.pnlTop.TabIndex = 18;
    // 
    // menuStrip1
    // 
   this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolReport,
            this.toolCalculate,
            this.btnHelp});
    this.menuStrip1.Location = new System.Drawing.Point(0, 0);
    this.menuStrip1.Name = "menuStrip1";
    this.menuStrip1.Size = new System.Drawing.Size(686, 25);
    this.menuStrip1.TabIndex = 26;
    this.menuStrip1.Text = "menuStrip1";
    // 
    // toolReport
    // 
   this.toolReport.Image = global::WormGearAndWormDesign.Properties.Resources.text;
   this.toolReport.Name = "toolReport";
   this.toolReport.Size = new System.Drawing.Size(60, 21);
   this.toolReport.Text = "报告";
   this.toolReport.Click += new System.EventHandler(this.toolReport_Click);
    // 
    // toolCalculate
    // 
   this.toolCalculate.Image = global::WormGearAndWormDesign.Properties.Resources.Calcurate;
   this.toolCalculate.Name = "toolCalculate";
   this.toolCalculate.Size = new System.Drawing.Size(60, 21);
   this.toolCalculate.Text = "计算";
   this.toolCalculate.Click += new System.EventHandler(this.toolCalculate_Click);
    // 
    // btnHelp
    // 
   this.btnHelp.Image = global::WormGearAndWormDesign.Properties.Resources.Video_32px;
   this.btnHelp.Name = "btnHelp";
   this.btnHelp.Size = new System.Drawing.Size(84, 21);
   this.btnHelp.Text = "演示视频";
   this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
   // 
   // panel1
   // 
   this.panel1.Controls.Add(this.chkDIY);
   this.panel1.Controls.Add(this.tabGear);
   this.panel1.Controls.Add(this.btnOK1);
   this.panel1.Controls.Add(this.btnOK2);
   this.panel1.Location = new System.Drawing.Point(0, 24);
   this.panel1.Name = "panel1";
   this.panel1.Size = new System.Drawing.Size(686, 359);
   this.panel1.TabIndex = 25;
   // 
   // chkDIY
   // 
   this.chkDIY.AutoSize = true;
   this.chkDIY.ForeColor = System.Drawing.Color.Gray;
   this.chkDIY.Location = new System.Drawing.Point(13, 330);
   this.chkDIY.Name = "chkDIY";
   this.chkDIY.Size = new System.Drawing.Size(108, 16);
   this.chkDIY.TabIndex = 17;
   this.chkDIY.Text = "自定义参数模式";
   this.chkDIY.UseVisualStyleBackColor = true;
   this.chkDIY.CheckedChanged += new System.EventHandler(this.chkDIY_CheckedChanged);
   // 
   // btnOK1
   // 
   this.btnOK1.Location = new System.Drawing.Point(494, 329);
   this.btnOK1.Name = "btnOK1";
   this.btnOK1.Size = new System.Drawing.Size(80, 24);
   this.btnOK1.TabIndex = 15;
   this.btnOK1.Text = "生成蜗杆";
   this.btnOK1.Click += new System.EventHandler(this.btnOK1_Click);
   // 
   // btnOK2
   // 
   this.btnOK2.Location = new System.Drawing.Point(580, 329);
   this.btnOK2.Name = "btnOK2";
   this.btnOK2.Size = new System.Drawing.Size(80, 24);
   this.btnOK2.TabIndex = 16;
   this.btnOK2.Text = "生成蜗轮";
   this.btnOK2.Click += new System.EventHandler(this.btnOK2_Click);
   // 
   // mnuAbout
   // 
   this.mnuAbout.Name = "mnuAbout";
   this.mnuAbout.Size = new System.Drawing.Size(118, 22);
   this.mnuAbout.Text = "关于";
   // 
   // frmExpert_Worm
   // 
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.ClientSize = new System.Drawing.Size(686, 382);
   this.Controls.Add(this.pnlTop);
   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
   this.helpProvider1.SetHelpKeyword(this, "8.蜗轮蜗杆设计.html");
   this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
   this.helpProvider1.SetHelpString(this, "8.蜗轮蜗杆设计.html");
   this.MaximizeBox = false;
   this.Name = "frmExpert_Worm";
   this.helpProvider1.SetShowHelp(this, true);
   this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
   this.Tag = "1";
   this.Text = "迈迪蜗轮蜗杆设计";
   this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmExpert_Worm_FormClosed);
   this.Load += new System.EventHandler(this.frmExpert_Load);
   this.tabGear.ResumeLayout(false);
   this.tabGeomerty.ResumeLayout(false);
   this.GroupBox3.ResumeLayout(false);
   this.GroupBox3.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)(this.picWidth)).EndInit();
   this.GroupBox1.ResumeLayout(false);
   this.GroupBox1.PerformLayout();
   this.GroupBox2.ResumeLayout(false);
   ((System.ComponentModel.ISupportInitialize)(this.PictureBox3)).EndInit();
   this.GroupBox4.ResumeLayout(false);
   this.GroupBox4.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)(this.picCorrection)).EndInit();
   this.tabDimension.ResumeLayout(false);
   this.tabDimension.PerformLayout();
   this.GroupBox5.ResumeLayout(false);
   this.GroupBox5.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)(this.picDimension1)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.picDimension3)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.picIntl_M)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.picIntl_D)).EndInit();
   this.tabTolerances.ResumeLayout(false);
   this.groupBox7.ResumeLayout(false);
   this.groupBox7.PerformLayout();
   this.tabControl1.ResumeLayout(false);
   this.tabPage1.ResumeLayout(false);
   this.tabPage1.PerformLayout();
   this.tabPage2.ResumeLayout(false);
   this.tabPage2.PerformLayout();
   this.tabPage3.ResumeLayout(false);
   this.tabPage3.PerformLayout();
   this.GroupBox11.ResumeLayout(false);
   this.GroupBox11.PerformLayout();
   this.GroupBox6.ResumeLayout(false);
   this.tabLoad.ResumeLayout(false);
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_31)).EndInit();
   this.GroupBox10.ResumeLayout(false);
   this.GroupBox10.PerformLayout();
   this.GroupBox9.ResumeLayout(false);
   this.GroupBox9.PerformLayout();
   this.tabPage4.ResumeLayout(false);
   this.groupBox19.ResumeLayout(false);
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_43)).EndInit();
   this.groupBox18.ResumeLayout(false);
   this.groupBox18.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_42)).EndInit();
   this.groupBox17.ResumeLayout(false);
   this.groupBox17.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_41)).EndInit();
   this.tabPage5.ResumeLayout(false);
   this.groupBox16.ResumeLayout(false);
   this.groupBox16.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_52)).EndInit();
   this.groupBox15.ResumeLayout(false);
   this.groupBox15.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)(this.GearWorm_51)).EndInit();
   this.pnlTop.ResumeLayout(false);
   this.pnlTop.PerformLayout();
   this.menuStrip1.ResumeLayout(false);
   this.menuStrip1.PerformLayout();
   this.panel1.ResumeLayout(false);
   this.panel1.PerformLayout();
   this.ResumeLayout(false);

  }
 }
}
