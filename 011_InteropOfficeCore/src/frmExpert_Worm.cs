/*
 * Sets up a Windows Forms dialog that designs a worm and worm wheel pair from a few input fields:
 * module, pressure angle, addendum and clearance factors, worm pitch diameter, numbers of starts
 * and teeth, profile shift, input power and speed. Every derived quantity is a read-only property
 * that recomputes from those fields on each read, so changing a field changes all geometry,
 * measurement and force values at once. Loading pushes the defaults into the controls and runs the
 * calculate command. The model buttons first check the module, pitch diameter and starts against
 * the Basic_Worm table, then recalculate and build the part through AllData.iSwApp. The report
 * command also recalculates before writing its text file.
 */
#region 命名空间
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
#endregion
namespace Interop.Office.Core
{
    /// <summary>
    /// 蜗轮蜗杆的用途：
    /// 大转角，大减速比，压紧力大，死角小，有较大的频率变化空间
    /// </summary>
    internal partial class frmExpert_Worm : Form
    {
        /// <summary>
        /// Holds the first two characters of AllData.iSwApp.RevisionNumber() as an integer;
        /// JKXWormorGear sets it before modeling and uses it to decide whether to show the wheel
        /// alert.
        /// </summary>
        private static int _ver;
        //私有的参数变量
        private double m = 2.5;                                                          //模数
        /// <summary>
        /// Kept in degrees; sat converts it to radians, so every trigonometric property reads it
        /// through sat and never directly.
        /// </summary>
        private double ax = 20;                                                          //输入压力角或螺旋角
        private double han = 1;                                                           //齿顶高系数
        private double cn = 0.25;                                                          //顶隙系数
        private double ppn = 0.38;                                                         //齿顶的圆弧半径系数
        private double d1 = 22.4;                                                           //蜗杆分度圆直径
        /// <summary>
        /// Number of starts; si divides by it, so a value of 0 makes the ratio Infinity rather than
        /// throwing, because all of this arithmetic is double.
        /// </summary>
        private double Z1 = 1;                                                            // 头数
        /// <summary>
        /// Unlike the other inputs, frmExpert_Load reads this from numZ2 instead of writing it into
        /// the control.
        /// </summary>
        private double Z2 = 28;
        /// <summary>
        /// Has no initializer, so it starts at 0.0; with that value sa equals sabiaozhun, sha2
        /// equals sha1 and srrpr equals srr.
        /// </summary>
        private double x2n;
        private double P1 = 1;                                                            //蜗杆输入功率
        /// <summary>
        /// Speed divides power in sT1, so a zero speed makes the torque and every force Infinity.
        /// </summary>
        private double N1 = 1000;                                                        //蜗杆输入的转速
        //以上均为私有变量，不可访问

        private DBMethod gearDb = null;//质量数据库

        #region 私有的使用公式计算的变量
        /// <summary>
        /// Default values that frmExpert_Load writes into cmbGear1T1, cmbGear1T2 and cmbGear1T3.
        /// </summary>
        private double team1 = 5, team2 = 5, team3 = 5;
        private bool bOk1 = false, bOk2 = false, bOk3 = false;
        private string Jmin = "e";                                                                      //齿面最小侧隙种类
        #endregion

        #region 控件
        private System.Windows.Forms.TabControl tabGear;
        private System.Windows.Forms.TabPage tabGeomerty;
        private System.Windows.Forms.GroupBox GroupBox3;
        private System.Windows.Forms.TextBox txtea1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtB1;
        private System.Windows.Forms.TextBox txtb2_Angle;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtB2;
        private System.Windows.Forms.PictureBox picWidth;
        private System.Windows.Forms.Label Label20;
        private System.Windows.Forms.Label Label19;
        private System.Windows.Forms.GroupBox GroupBox1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cmbDir;
        private System.Windows.Forms.TextBox txti;
        private System.Windows.Forms.TextBox txtGama;
        private System.Windows.Forms.TextBox txta;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox cmbd1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox numZ2;
        private System.Windows.Forms.ComboBox numZ1;
        private System.Windows.Forms.ComboBox cmbM;
        private System.Windows.Forms.ComboBox cmbA;
        private System.Windows.Forms.Label Label4;
        private System.Windows.Forms.GroupBox GroupBox2;
        private System.Windows.Forms.Button btnCalPfP;
        private System.Windows.Forms.PictureBox PictureBox3;
        private System.Windows.Forms.ComboBox cmbFillet;
        private System.Windows.Forms.ComboBox cmbHc;
        private System.Windows.Forms.ComboBox cmbHa;
        private System.Windows.Forms.Label Label18;
        private System.Windows.Forms.Label Label17;
        private System.Windows.Forms.Label Label16;
        private System.Windows.Forms.Label Label15;
        private System.Windows.Forms.Label Label14;
        private System.Windows.Forms.GroupBox GroupBox4;
        private System.Windows.Forms.PictureBox picCorrection;
        private System.Windows.Forms.TextBox txtX2;
        private System.Windows.Forms.TextBox txtX1;
        private System.Windows.Forms.Label Label23;
        private System.Windows.Forms.TabPage tabDimension;
        private System.Windows.Forms.GroupBox GroupBox5;
        private System.Windows.Forms.TextBox txtMd;
        private System.Windows.Forms.TextBox txtDb;
        private System.Windows.Forms.TextBox txtHcn;
        private System.Windows.Forms.TextBox txtDa;
        private System.Windows.Forms.TextBox txtDf;
        private System.Windows.Forms.Button btnGear2;
        private System.Windows.Forms.TextBox txtDn;
        private System.Windows.Forms.TextBox txtSc;
        private System.Windows.Forms.Label Label35;
        private System.Windows.Forms.TextBox txtDw;
        private System.Windows.Forms.Label Label34;
        private System.Windows.Forms.TextBox txtDm;
        private System.Windows.Forms.PictureBox picDimension3;
        private System.Windows.Forms.PictureBox picIntl_M;
        private System.Windows.Forms.TextBox txtS;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnGear1;
        private System.Windows.Forms.PictureBox picIntl_D;
        private System.Windows.Forms.Label Label53;
        private System.Windows.Forms.Label Label52;
        private System.Windows.Forms.Label Label51;
        private System.Windows.Forms.Label Label50;
        private System.Windows.Forms.Label Label49;
        private System.Windows.Forms.Label Label48;
        private System.Windows.Forms.Label Label45;
        private System.Windows.Forms.TextBox txtPtb;
        private System.Windows.Forms.TextBox txtPt;
        private System.Windows.Forms.TextBox txtP;
        private System.Windows.Forms.TextBox txtMt;
        private System.Windows.Forms.TextBox txtAg;
        private System.Windows.Forms.TextBox txtBb;
        private System.Windows.Forms.TextBox txtAt;
        private System.Windows.Forms.Label Label44;
        private System.Windows.Forms.Label Label43;
        private System.Windows.Forms.Label Label42;
        private System.Windows.Forms.Label Label41;
        private System.Windows.Forms.Label Label40;
        private System.Windows.Forms.Label Label39;
        private System.Windows.Forms.Label Label36;
        private System.Windows.Forms.TabPage tabTolerances;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TextBox txtJ_jnmin;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.ComboBox cmbJmin;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txtJ_F1ic;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox txtJ_Fpk;
        private System.Windows.Forms.TextBox txtJ_Fr;
        private System.Windows.Forms.TextBox txtJ_F2i;
        private System.Windows.Forms.TextBox txtJ_Fi;
        private System.Windows.Forms.TextBox txtJ_Fp;
        private System.Windows.Forms.Label Label99;
        private System.Windows.Forms.Label Label55;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label Label113;
        private System.Windows.Forms.Label Label112;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.TextBox txtJ2_f1ic;
        private System.Windows.Forms.Label Label64;
        private System.Windows.Forms.TextBox txtJ2_fpt;
        private System.Windows.Forms.Label Label56;
        private System.Windows.Forms.TextBox txtJ2_f2i;
        private System.Windows.Forms.Label label119;
        private System.Windows.Forms.TextBox txtJ2_f1i;
        private System.Windows.Forms.Label label117;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.TextBox txtJ2_fh;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.TextBox txtJ2_fhL;
        private System.Windows.Forms.TextBox txtJ2_fr;
        private System.Windows.Forms.TextBox txtJ2_fpx;
        private System.Windows.Forms.TextBox txtJ2_fpxL;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.TextBox txtJ3_ff2;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.TextBox txtJ3_ff1;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.TextBox txtJ3_FE;
        private System.Windows.Forms.TextBox txtJ3_fa;
        private System.Windows.Forms.TextBox txtJ3_fx;
        private System.Windows.Forms.Label label129;
        private System.Windows.Forms.Label label128;
        private System.Windows.Forms.GroupBox GroupBox11;
        private System.Windows.Forms.TextBox txtJ2_Ess1_deta;
        private System.Windows.Forms.Label label101;
        private System.Windows.Forms.TextBox txtJ2_Ts2;
        private System.Windows.Forms.TextBox txtJ2_Ts1;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.GroupBox GroupBox6;
        private System.Windows.Forms.Label Label60;
        private System.Windows.Forms.ComboBox cmbGear1T1;
        private System.Windows.Forms.ComboBox cmbGear1T3;
        private System.Windows.Forms.ComboBox cmbGear1T2;
        private System.Windows.Forms.Label Label107;
        private System.Windows.Forms.Label Label108;
        private System.Windows.Forms.Label Label109;
        private System.Windows.Forms.TabPage tabLoad;
        private System.Windows.Forms.PictureBox GearWorm_31;
        private System.Windows.Forms.GroupBox GroupBox10;
        private System.Windows.Forms.Label Label96;
        private System.Windows.Forms.Label Label95;
        private System.Windows.Forms.Label Label94;
        private System.Windows.Forms.Label Label93;
        private System.Windows.Forms.Label Label92;
        private System.Windows.Forms.Label Label90;
        private System.Windows.Forms.Label Label89;
        private System.Windows.Forms.Label Label88;
        private System.Windows.Forms.Label Label87;
        private System.Windows.Forms.Label Label86;
        private System.Windows.Forms.TextBox txtV;
        private System.Windows.Forms.TextBox txtFn;
        private System.Windows.Forms.TextBox txtFa;
        private System.Windows.Forms.TextBox txtFr;
        private System.Windows.Forms.TextBox txtFt;
        private System.Windows.Forms.Label Label84;
        private System.Windows.Forms.Label Label83;
        private System.Windows.Forms.Label Label82;
        private System.Windows.Forms.Label Label81;
        private System.Windows.Forms.Label Label80;
        private System.Windows.Forms.GroupBox GroupBox9;
        private System.Windows.Forms.Label Label79;
        private System.Windows.Forms.Label Label78;
        private System.Windows.Forms.Label Label77;
        private System.Windows.Forms.TextBox txtMk2;
        private System.Windows.Forms.TextBox txtMk1;
        private System.Windows.Forms.TextBox txtN2;
        private System.Windows.Forms.TextBox txtN1;
        private System.Windows.Forms.TextBox txtE;
        private System.Windows.Forms.TextBox txtP2;
        private System.Windows.Forms.TextBox txtP1;
        private System.Windows.Forms.Label Label76;
        private System.Windows.Forms.Label Label75;
        private System.Windows.Forms.Label Label74;
        private System.Windows.Forms.Label Label73;
        private System.Windows.Forms.Label Label72;
        private System.Windows.Forms.Label Label71;
        private System.Windows.Forms.Label Label70;
        private System.Windows.Forms.Label Label69;
        private System.Windows.Forms.Label Label68;
        private System.Windows.Forms.Label Label67;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox groupBox19;
        private System.Windows.Forms.PictureBox GearWorm_43;
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.PictureBox GearWorm_42;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.PictureBox GearWorm_41;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.PictureBox GearWorm_52;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.PictureBox GearWorm_51;
        private System.Windows.Forms.ToolStripMenuItem 在线帮助ToolStripMenuItem;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button btnOK2;
        private System.Windows.Forms.Button btnOK1;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.TextBox txtSw;
        private System.Windows.Forms.PictureBox picDimension1;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        internal System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem toolReport;
        internal System.Windows.Forms.ToolStripMenuItem toolCalculate;
        private System.Windows.Forms.CheckBox chkDIY;
        private System.Windows.Forms.ToolStripMenuItem btnHelp;
        /// <summary>
        /// Container that the designer-generated Dispose releases; frmExpert_Worm_FormClosed
        /// reaches it through Dispose(true).
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 蜗杆公式区域
        /// <summary>模数</summary>
        private double sm
        {
            get { return m; }
        }
        /// <summary>蜗杆中心距</summary>
        private double sa
        {
            // Equals the standard distance plus x2n·m; with the defaults (22.4 + 70 + 0) / 2 =
            // 46.2, and x2n = 0.5 would give 47.45.
            get { return (sd1 + sd2 + 2 * sx2n * sm) / 2; }
        }
        /// <summary>标准中心距</summary>
        private double sabiaozhun
        {
            // Ignores the profile shift; with the defaults (22.4 + 70) / 2 = 46.2.
            get { return (sd1 + sd2) / 2; }
        }
        /// <summary>传动比</summary>
        private double si
        {
            // With the defaults 28 / 1 = 28; sN2, sT2 and sxiaolv all depend on it.
            get { return sZ2 / sZ1; }
        }
        /// <summary>压力角</summary>
        private double sat
        {
            get { return ax * Math.PI / 180; }
        }
        /// <summary>法向压力角</summary>
        private double san
        {
            // Projects the axial angle onto the normal plane through the lead angle srr; with the
            // defaults, atan(tan 20° · cos 6.37°) is about 19.89°.
            get { return Math.Atan(Math.Tan(sat) * Math.Cos(srr)); }
        }
        /// <summary>齿顶高系数</summary>
        private double shan
        {
            get
            {

                return han;
            }
        }
        /// <summary>顶隙系数差</summary>
        private double scn
        {
            get
            {

                return cn;
            }
        }
        /// <summary>圆弧半径系数差</summary>
        private double sppn
        {
            get
            {

                return ppn;
            }
        }
        private double sxiaolv
        {
            get
            {
                // Efficiency as a fraction that falls by 0.5 percent per unit of ratio; the
                // default ratio of 28 gives (100 − 14) / 100 = 0.86. It reaches zero at a ratio of
                // 200 and turns negative above that, which carries into sP2 and sT2.
                return (100 - si / 2) / 100;
            }
        }
        private double seeaa
        {
            get
            {
                // Combines the wheel tip and base circles, the shifted addendum and the pitch
                // circle, then divides by π·m·cos(san); with the defaults it gives (18.02 + 7.31 −
                // 11.97) / π / 2.5 / 0.940, about 1.81.
                return (Math.Sqrt(sda2 * sda2 - sdb2 * sdb2) / 2 + sm * (1 - sx2n) / Math.Sin(sat) - sd2 * Math.Sin(sat) / 2) / Math.PI / sm / Math.Cos(san);
            }
        }
        /// <summary>
        ///计算蜗杆圆周速度V1，m/s
        /// </summary>
        private double sv1
        {
            get
            {
                // Written as π·d·n / 60000 with d in mm and n per minute; with the defaults π ·
                // 22.4 · 1000 / 60000 ≈ 1.17.
                return Math.PI * sd1 * sN1 / 6 / 10000;
            }
        }
        /// <summary>
        ///计算标准蜗杆圆周速度V1，m/s
        /// </summary>
        private double sv1pr
        {
            get
            {
                // Same formula as sv1 but on sd1pr, so the two match when x2n is 0.
                return Math.PI * sd1pr * sN1 / 6 / 10000;
            }
        }
        /// <summary>齿高，mm</summary>
        private double sh
        {
            // With the defaults 2.5 + 3.125 = 5.625.
            get { return sha1 + shf1; }
        }
        /// <summary>基圆法向齿距</summary>
        private double spbn
        {
            // Uses the base lead angle srrb, so it depends on both the lead angle and the normal
            // pressure angle.
            get { return Math.PI * sm * Math.Cos(srrb); }
        }
        /// <summary>齿轮的法向模数</summary>
        private double smn
        {
            get
            {
                // With the defaults 2.5 · cos 6.37° ≈ 2.485.
                return sm * Math.Cos(srr);
            }
        }
        /// <summary>蜗杆螺旋线的导程</summary>
        private double spx
        {
            get
            {
                // Equals the axial pitch π·m, about 7.854 for m = 2.5; spz1 multiplies it by the
                // starts to get the lead.
                return Math.PI * sm;
            }
        }
        /// <summary>蜗杆分度圆直径</summary>
        private double sd1
        {
            get
            {
                return d1;
            }
        }
        /// <summary>蜗杆齿数</summary>
        private double sZ1
        {
            get
            {
                return Z1;
            }
        }
        /// <summary>直径系数</summary>
        private double sq
        {
            get
            {
                // With the defaults 22.4 / 2.5 = 8.96; srrpr adds 2·x2n to it.
                return sd1 / sm;
            }
        }
        /// <summary>蜗杆齿顶圆直径</summary>
        private double sda1
        {
            get
            {
                // The tip diameter is d1 + 2·ha1, so it follows the addendum factor shan.
                return sd1 + 2 * sha1;
            }
        }
        /// <summary>蜗杆齿根圆直径</summary>
        private double sdf1
        {
            get
            {
                // With the defaults 22.4 − 2 · 3.125 = 16.15.
                return sd1 - shf1 * 2;
            }
        }
        /// <summary>蜗杆分度圆柱上螺旋角</summary>
        private double srr
        {
            get
            {
                // tan of the lead angle is m·z1/d1; with the defaults atan(2.5 / 22.4) ≈ 6.37°.
                // Several force and geometry properties divide by tan or cos of this angle.
                return Math.Atan(sm * sZ1 / sd1);
            }
        }

        private double srrpr
        {
            get
            {
                // Lead angle on the shifted diameter q + 2·x2n; with x2n = 0 it reduces to srr.
                return Math.Atan(sZ1 / (sq + 2 * sx2n));
            }
        }
        /// <summary>标准蜗杆的直径</summary>
        private double sd1pr
        {
            get
            {
                // Grows by 2·x2n·m; equal to sd1 when x2n is 0.
                return sd1 + 2 * sx2n * sm;
            }
        }
        /// <summary>蜗杆分度圆轴向齿距</summary>
        private double ssx
        {
            // Half the axial pitch: π / 2 · 2.5 ≈ 3.927 for the default module.
            get { return Math.PI / 2 * sm; }
        } //分度圆轴向齿距
        /// <summary>分度圆法向的齿距</summary>
        private double ssn
        {
            // Projects ssx onto the normal plane; with the defaults about 3.903.
            get { return ssx * Math.Cos(srr); }
        }// 分度圆法向的齿距
        private double shn1h
        {
            get
            {
                return sm;
            }
        }//法向齿厚

        /// <summary>
        /// 蜗杆螺纹部分长度
        /// </summary>
        private double sb1
        { get { return (12.5 + 0.1 * sZ2) * sm; } }//蜗杆螺纹部分长度

        /// <summary>
        /// 蜗杆基圆的螺线角，即基圆的切线与蜗轮齿廓的法线之间的夹角
        /// </summary>
        private double srrb
        {
            get
            {
                // Combines the normal pressure angle and the lead angle; sdb1 and spbn use the
                // result.
                return Math.Acos(Math.Cos(san) * Math.Cos(srr));
            }
        }

        private double sdb1
        {
            get
            {
                // Base diameter taken from m·z1 / tan(srrb), so it depends on the lead angle
                // through srrb.
                return sm * sZ1 / Math.Tan(srrb);
            }
        }

        private double spz1
        {
            get
            {
                // Lead of the thread: starts times axial pitch, 7.854 for one start at m = 2.5.
                return sZ1 * spx;
            }
        }

        private double sdm1
        {
            get
            {
                return sd1;
            }
        }

        /// <summary>齿顶高</summary>
        private double sha1
        {
            // With the defaults 1 · 2.5 = 2.5.
            get { return shan * sm; }
        }
        /// <summary>齿根高</summary>
        private double shf1
        {
            // Adds the clearance factor to the addendum factor: (1 + 0.25) · 2.5 = 3.125.
            get { return (shan + scn) * sm; }
        }

        /// <summary>蜗杆齿形角发生变化时的相应齿顶高</summary>
        private double shan1pr
        {
            get
            {
                // Adds a small correction to ha·m from the normal tooth thickness and the lead
                // angle; with the defaults the term is about 0.002, so the result is about 2.502.
                return shan * sm + (ssn / 2) * Math.Tan(Math.Asin(ssn * Math.Sin(srr) * Math.Sin(srr) / sd1) / 2);
            }
        }
        private double sdmm
        {
            // Scaled from the module only: 1.67 · 2.5 = 4.175.
            get { return 1.67 * sm; }
        }

        /// <summary>最大蜗杆的直径</summary>
        private double smmd1
        {
            get
            {
                // Subtracts a pressure-angle term from d1 and adds one built on sdmm; with the
                // defaults 22.4 − 10.79 + 16.45 ≈ 28.1.
                return sd1 - (spx - Math.PI * sm / 2) * Math.Cos(srr) / Math.Tan(san) + sdmm * (1 / Math.Sin(san) + 1);
            }
        }
        #endregion

        #region 蜗杆齿轮公式区域
        /// <summary>齿轮齿数</summary>
        private double sZ2
        {
            get
            {
                return Z2;
            }
        }
        /// <summary>蜗轮分度圆直径</summary>
        private double sd2
        {
            get
            {
                // With the defaults 2.5 · 28 = 70.
                return sm * sZ2;
            }
        }
        /// <summary>角变系数可由用户修改得到</summary>
        private double sx2n
        {
            get
            {
                return x2n;
            }
        }
        /// <summary>标准齿轮分度圆直径</summary>
        private double sd2pr
        {
            get
            {
                return sd2;
            }
        }
        /// <summary>齿顶高</summary>
        private double sha2
        {
            get
            {
                // A positive shift raises the wheel addendum by x2n·m; x2n = 0 gives 2.5.
                return sm * (shan + sx2n);
            }
        }
        /// <summary>齿根高</summary>
        private double shf2
        {
            get
            {
                // Reads the field m instead of sm, which returns the same value; with the defaults
                // 2.5 · (1 − 0 + 0.25) = 3.125.
                return m * (shan - sx2n + scn);
            }
        }
        /// <summary>蜗轮齿顶圆直径</summary>
        private double sda2
        {
            get
            {
                // With the defaults 70 + 5 = 75.
                return sd2 + 2 * sha2;
            }
        }
        /// <summary>蜗轮齿根圆直径</summary>
        private double sdf2
        {
            get
            {
                // With the defaults 70 − 6.25 = 63.75.
                return sd2 - 2 * shf2;
            }

        }
        /// <summary>蜗轮齿顶圆直径的最大值</summary>
        private double sda2max
        {
            get
            {
                // Adds 1.5·m to the tip diameter: 75 + 3.75 = 78.75.
                return sda2 + 1.5 * sm;
            }
        }
        /// <summary>蜗轮齿宽</summary>
        private double sb2
        {
            get
            {
                // Follows the worm tip diameter: 0.7 · 27.4 = 19.18.
                return 0.7 * sda1;
            }
        }
        /// <summary>蜗轮圆弧半径</summary>
        private double srg2
        {
            get
            {
                // Centre distance minus the wheel tip radius: 46.2 − 37.5 = 8.7.
                return sa - sda2 / 2;
            }
        }
        /// <summary>蜗轮齿根的圆弧半径</summary>
        private double srf2
        {
            get
            {
                // With the defaults 13.7 + 0.5 = 14.2.
                return 0.5 * sda1 + 0.2 * sm;
            }
        }
        /// <summary>蜗杆齿轮基圆直径</summary>
        private double sdb2
        {
            get
            {
                // Uses the axial angle sat and not san: 70 · cos 20° ≈ 65.78.
                return sd2 * Math.Cos(sat);
            }
        }
        /// <summary>蜗杆齿轮分度圆柱上的螺线角</summary>
        private double sbb2
        {
            get
            {
                // Returns srrpr, so the wheel angle follows the profile shift.
                return srrpr;
            }
        }

        /// <summary>蜗杆齿轮的正交端端面上最大螺线角</summary>
        private double sbbm2
        {
            get
            {
                // Returns the worm lead angle itself.
                return srr;
            }
        }

        /// <summary>标准蜗杆齿轮的直径</summary>
        private double sdm2
        {
            get
            {
                // Same expression as sa times two minus sd1: d2 + 2·x2n·m.
                return sd2 + 2 * sx2n * sm;
            }

        }

        /// <summary>蜗轮齿宽角</summary>
        private double sth
        {
            get
            {
                // Twice the arcsine of wheel face width over worm pitch diameter: 19.18 / 22.4 ≈
                // 0.856 gives about 2.06 rad. Math.Asin returns NaN when sb2 exceeds sd1.
                return Math.Asin(sb2 / sd1) * 2;
            }
        }
        #region 校正齿数
        /// <summary>
        /// 跨测齿数
        /// </summary>
        private double sk2
        {
            get
            {

                // Scales the tooth count by the ratio of Inv at the axial and normal angles; the
                // same value a is rebuilt in swm2.
                double a = sZ2 * Inv(sat) / Inv(san);
                // With x2n = 0 the square-root term reduces to tan(san), leaving a/π·(tan(san) −
                // Inv(san)) + 0.5; the 0.5 is added before swm2 rounds the result.
                return a / Math.PI * (Math.Sqrt((1 + 2 * sx2n / a) * (1 + 2 * sx2n / a) - Math.Cos(san) * Math.Cos(san)) / Math.Cos(san) - 2 * sx2n * Math.Tan(san) / a - Inv(san)) + 0.5;
            }
        }

        /// <summary>
        /// 公法线长度
        /// </summary>
        private double swm2
        {
            get
            {

                // Must be computed exactly as in sk2 so that the rounded span count and this
                // length use the same a.
                double a = sZ2 * Inv(sat) / Inv(san);
                // Shift contribution; it is zero when x2n is 0.
                double b = 2 * sx2n * Math.Sin(san);
                // The span count is rounded as shown in txtSw.
                double e = Math.Cos(san) * (Math.PI * (Math.Round(sk2, 0) - 0.5) + a * Inv(san));
                // Multiplies by m·cos(srr) to turn the dimensionless sum into a length.
                return (e + b) * sm * Math.Cos(srr);
            }
        }
        #endregion
        #endregion
        #region 蜗杆作用力
        /// <summary>蜗杆的功率P1</summary>
        private double sP1
        {
            get
            {

                return P1;
            }
        }
        /// <summary>蜗杆的转速N1</summary>
        private double sN1
        {
            get
            {

                return N1;
            }
        }
        /// <summary>蜗杆与蜗杆齿轮在分度圆上的圆周力即Ft1是作用力，Fn1是反作用力</summary>
        private double sFt1
        {
            get
            {

                // Torque times 2000 over the diameter; with the defaults 2000 · 9.55 / 22.4 ≈
                // 852.7.
                return 2000 * sT1 / sd1;
            }
        }
        private double sFx2
        {
            get
            {
                // Returns the worm tangential force unchanged and unsigned.
                return sFt1;
            }
        }
        private double sFx1
        {
            get
            {

                // Because tan(srr) = m·z1/d1, this equals 2000·T1 / (m·z1); with the defaults 2000
                // · 9.55 / 2.5 = 7640.
                return sFt1 / Math.Tan(srr);
            }
        }
        private double sFt2
        {
            get
            {

                // Same magnitude as sFx1 with the opposite sign.
                return -sFx1;
            }
        }
        /// <summary>蜗杆与蜗杆齿轮的径向力</summary>
        private double sFr1
        {
            get
            {

                // Uses the axial angle sat: 7640 · tan 20° ≈ 2781.
                return sFx1 * Math.Tan(sat);
            }
        }
        private double sFr2
        {
            get
            {

                // Negated so that the wheel radial force points against the worm's.
                return -sFr1;
            }
        }
        /// <summary>蜗杆与蜗轮的法向力Fn</summary>
        private double sFn
        {
            get
            {

                // Divides by both cosines: 7640 / (0.9938 · 0.9404) ≈ 8175 with the defaults.
                return sFx1 / Math.Cos(srr) / Math.Cos(san);
            }
        }
        /// <summary>蜗杆的转矩T1</summary>
        private double sT1
        {
            get
            {

                // With the defaults 9550 · 1 / 1000 = 9.55; sFt1 and sT2 build on it.
                return 9550 * sP1 / sN1;
            }
        }
        #region 蜗轮
        /// <summary>
        /// 蜗轮的功率
        /// </summary>
        private double sP2
        {
            get
            {

                // With the defaults 1 · 0.86 = 0.86.
                return sP1 * sxiaolv;
            }
        }
        /// <summary>
        /// 蜗轮的转速
        /// </summary>
        private double sN2
        {
            get
            {

                // With the defaults 1000 / 28 ≈ 35.7.
                return sN1 / si;
            }
        }
        /// <summary>
        /// 蜗轮的转矩
        /// </summary>
        private double sT2
        {
            get
            {
                // Scales the worm torque by ratio and efficiency: 9.55 · 28 · 0.86 ≈ 230.
                return sT1 * si * sxiaolv;
            }
        }
        #endregion
        #endregion


        internal frmExpert_Worm()
        {
            // Controls must exist before helpProvider1 is touched on the next line.
            InitializeComponent();
            helpProvider1.HelpNamespace = AllData.strHelpFile;
        }

        internal void frmExpert_Load(object sender, System.EventArgs e)
        {
            // Called with null arguments, so the handler must not depend on sender or e.
            chkDIY_CheckedChanged(null, null);
            this.Icon = WormGearAndWormDesign.Properties.Resources.mdico;

            cmbd1.Text = "22.4";
            numZ1.Text = "1";
            // Parses the combo text; a non-numeric entry throws FormatException here and stops the
            // rest of the loading.
            Z2 = Convert.ToDouble(numZ2.Text);
            cmbA.Text = Convert.ToString(ax);
            cmbM.Text = "2.5";
            cmbHa.Text = shan.ToString();
            cmbHc.Text = scn.ToString();
            cmbFillet.Text = sppn.ToString();
            txtX2.Text = sx2n.ToString();
            txtB2.Text = Convert.ToString(sb1);
            txtB2.Text = Convert.ToString(sb2);

            // These three lines and the two after them copy field values into their controls for
            // display.
            cmbGear1T1.Text = team1.ToString();
            cmbGear1T2.Text = team2.ToString();
            cmbGear1T3.Text = team3.ToString();
            txtP1.Text = Convert.ToString(sP1);
            txtN1.Text = Convert.ToString(sN1);

            // Raises the calculate command's click only after every input control has a value.
            toolCalculate.PerformClick();
            // Runs after the calculation with null arguments, as chkDIY_CheckedChanged does above.
            this.cmbM_TextChanged(null, null);
        }
        /// <summary>
        /// 关闭窗口释放所有引用
        /// </summary>
        private void frmExpert_Worm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the form's components as soon as the window closes.
            this.Dispose(true);
        }

        #region 选项卡高级控件处理代码
        /// <summary>
        /// 根据选择的选项卡，显示不同的图片
        /// </summary>
        private void tabGear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The picture boxes are filled on first display of their tab, and the null checks
            // below keep each image from loading more than once.
            int i = this.tabGear.SelectedIndex;
            /*显示图片*/
            if (i == 3)
            {
                // Index 3 fills GearWorm_31, index 4 fills the three GearWorm_4x boxes and index 5
                // fills the two GearWorm_5x boxes; other indexes load nothing.
                if (GearWorm_31.Image == null)
                {
                    GearWorm_31.Image = FromFile(AllData.StartUpPath + @"\WYX\Belt\IMG\GearWorm_31.Image.jpg");
                }

            }
            else if (i == 4)
            {
                if (GearWorm_41.Image == null)
                {
                    GearWorm_41.Image = FromFile(AllData.StartUpPath + @"\WYX\Belt\IMG\GearWorm_41.Image.jpg");
                }

                if (GearWorm_42.Image == null)
                {
                    GearWorm_42.Image = FromFile(AllData.StartUpPath + @"\WYX\Belt\IMG\GearWorm_42.Image.jpg");
                }

                if (GearWorm_43.Image == null)
                {
                    GearWorm_43.Image = FromFile(AllData.StartUpPath + @"\WYX\Belt\IMG\GearWorm_43.Image.gif");
                }
            }
            else if (i == 5)
            {
                if (GearWorm_51.Image == null)
                {
                    GearWorm_51.Image = FromFile(AllData.StartUpPath + @"\WYX\Belt\IMG\GearWorm_51.Image.jpg");
                }
                if (GearWorm_52.Image == null)
                {
                    GearWorm_52.Image = FromFile(AllData.StartUpPath + @"\WYX\Belt\IMG\GearWorm_52.Image.jpg");
                }
            }

        }
        #endregion

        #region 蜗轮蜗杆的计算和创建程序
        /// <summary>
        /// 检查模数、分度圆直径与头数是否在蜗杆基本尺寸表中
        /// </summary>
        private bool CheckStandardZ1()
        {
            // These locals shadow the fields m and d1, so the check reads only the controls and
            // leaves the fields unchanged; non-numeric text throws FormatException.
            double m = Convert.ToDouble(this.cmbM.Text);
            double d1 = Convert.ToDouble(this.cmbd1.Text);
            double z1 = Convert.ToDouble(this.numZ1.Text);

            // Matches all three values at once, so a module and diameter that exist with a
            // different start count still fail.
            string strSql1 = string.Format("select [z1] from Basic_Worm where [m]={0} and [d1]={1} and [z1]={2}", m, d1, z1);

            DataTable dt1 = this.db.DBTable(strSql1);
            // Any matching row is enough; duplicate rows make no difference.
            if (dt1.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 开始建模
        /// </summary>
        /// <param name="type"></param>
        private void JKXWormorGear(string type)
        {
            //计算
            this.toolCalculate_Click(null, null);

            // Without a running SolidWorks application the method stops after the calculation, so
            // no model or Excel export is produced.
            if (AllData.iSwApp == null) return;
            // Convert.ToInt32 of the first two characters throws if the revision string is shorter
            // or does not start with digits.
            _ver = Convert.ToInt32(AllData.iSwApp.RevisionNumber().Substring(0, 2));
            // Only "worm" and "gear" are handled; any other string leaves nothing done beyond the
            // calculation and the version read.
            if (type.Equals("worm"))
            {
                JKXWorm();//生成蜗杆骨架        
                this.InputExcel(true);
            }
            else if (type.Equals("gear"))
            {
                JKXGear();
                this.InputExcel(false);
                // _tip is set once the alert has been shown, so later wheel builds skip it while
                // _tip stays true; revisions below 24 never show it.
                if (_tip == false)
                {
                    if (!(_ver < 24))
                    {
                        StringOperate.Alert("SolidWorks 2016及以上版本，若出现零件齿生成不完整的情况，\r请于 切除-扫描1=>螺旋线/涡状线1 中手动将特征改为双向");
                        _tip = true;
                    }
                }
            }
        }

        /// <summary>
        /// 生成蜗杆
        /// </summary>
        private void btnOK1_Click(object sender, System.EventArgs e)
        {
            // A match in Basic_Worm builds the worm at once; otherwise the user must confirm with
            // OK, and Cancel returns without building anything.
            if (this.CheckStandardZ1())
            {
                this.JKXWormorGear("worm");
            }
            else
            {
                // The question warns that the model may not come out correctly; only
                // DialogResult.OK continues.
                DialogResult DR1 = MessageBox.Show("您选择的模数、分度圆直径与头数不在《机械设计手册第六版——蜗杆的基本尺寸与参数》表中，可能无法生成正常模型，是否继续？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (DR1 == DialogResult.OK)
                {
                    this.JKXWormorGear("worm");
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 生成蜗杆齿轮
        /// </summary>
        private void btnOK2_Click(object sender, System.EventArgs e)
        {
            if (this.CheckStandardZ1())
            {
                this.JKXWormorGear("gear");
            }
            else
            {
                DialogResult DR1 = MessageBox.Show("您选择的模数、分度圆直径与头数不在《蜗杆的基本尺寸与参数》表中，可能无法生成正常模型，是否继续？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (DR1 == DialogResult.OK)
                {

                    this.JKXWormorGear("gear");

                }
                else
                {
                    return;
                }
            }
        }
        #endregion

        #region 产生计算报告
        /// <summary>
        /// 渐开线蜗杆计算报告
        /// </summary>
        private void toolReport_Click(object sender, System.EventArgs e)
        {
            // Every step below, including file output and launch, is covered by the catch so that
            // errors reach the user as an alert.
            try
            {
                // Recalculates first so the report reflects the current control values.
                this.toolCalculate_Click(null, null);
                string outFilePath = AllData.StartUpPath + @"\gear\report.txt";
                this.gOutputText(outFilePath);
                // Process.Start hands the text file to the shell, which opens it with the
                // associated program.
                System.Diagnostics.Process.Start(outFilePath);
            }
            catch (Exception er)
            {
                // Shows only the exception message; the report is not retried.
                StringOperate.Alert(er.Message);
            }
        }
        #endregion
    }
}
