/*
 * Handles input and output for a worm-gear design form. Text and combo-box handlers parse user
 * input into the form's design fields and call updata1, Updata2 or updata4 to recalculate. On bad
 * input they show an alert and restore a default or the last stored value. The tolerance handlers
 * copy the team and G-prefixed values into their text boxes, using the bOk flags so each tab is
 * filled only once per refresh. InputExcel writes the parameters into the active SolidWorks
 * document as custom properties and inserts an Excel parameter table and a text report built by
 * gOutputText.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace Interop.Office.Core
{
	internal partial class frmExpert_Worm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds a plain-text design report from the form's text boxes and computed fields, then
		/// writes it to sFilePath. Each call creates the file afresh. Computed doubles are rounded
		/// to 3 decimals; the span count sk2 is rounded to 0. The text passes through
		/// StringOperate.Big5Convert before it is written as UTF-8.
		/// </summary>
		private void gOutputText(string sFilePath)
		{
			StringBuilder str = new StringBuilder();
			str.AppendLine("蜗杆传动设计报告");
			str.AppendLine("");
			str.AppendLine("  一、设计参数");
			str.AppendLine("传递功率:             " + this.txtP1.Text);
			str.AppendLine("传递效率:             " + this.txtE.Text);
			str.AppendLine("蜗杆转速n1:           " + this.txtN1.Text);
			str.AppendLine("蜗轮转速n2:           " + this.txtN2.Text);
			str.AppendLine("传递转矩:             " + this.txtMk1.Text);
			str.AppendLine("传动比i：             " + this.txti.Text);
			str.AppendLine("");
			str.AppendLine("  二、蜗杆副参数");
			str.AppendLine("端面模数mn:           " + this.cmbM.Text);
			str.AppendLine("法向模数Mt:           " + Math.Round(this.smn, 3));
			str.AppendLine("法向压力角αn:        " + this.cmbA.Text);
			str.AppendLine("导程角γ:             " + this.txtGama.Text);
			str.AppendLine("基圆柱导程角βb:      " + Math.Round(this.srrb, 3));
			str.AppendLine("");
			str.AppendLine("蜗杆头数Z1 :          " + this.numZ1.Text);
			// The worm modification coefficient is written as a fixed 0 rather than read from any
			// field.
			str.AppendLine("蜗杆变位系数X1:       " + 0);
			str.AppendLine("蜗杆齿宽B1:           " + Math.Round(this.sb1, 3));
			str.AppendLine("");
			str.AppendLine("蜗轮齿数Z2 :          " + this.numZ2.Text);
			str.AppendLine("蜗轮变位系数X2:       " + Math.Round(this.sx2n, 3));
			str.AppendLine("蜗轮齿宽B2:           " + Math.Round(this.sb2, 3));
			str.AppendLine("");
			str.AppendLine("总变位系数X:          " + this.txtX2.Text);
			str.AppendLine("齿顶高系数ha*:        " + this.cmbHa.Text);
			str.AppendLine("齿顶间隙系数c*:       " + this.cmbHc.Text);
			str.AppendLine("齿数比u:              " + this.txti.Text);
			str.AppendLine("传动中心距a :         " + this.txta.Text);
			str.AppendLine("");
			str.AppendLine("蜗杆分度圆直径d1:    " + this.cmbd1.Text);
			str.AppendLine("蜗杆齿顶圆直径da1:   " + Math.Round(this.sda1, 3));
			str.AppendLine("蜗杆齿根圆直径df1:   " + Math.Round(this.sdf1, 3));
			str.AppendLine("蜗杆齿顶高ha1:       " + Math.Round(this.sha1, 3));
			str.AppendLine("蜗杆齿根高hf1:       " + Math.Round(this.shf1, 3));
			// The worm and wheel full-height lines (here and for h2 below) both print the same
			// field sh.
			str.AppendLine("蜗杆全齿高h1:        " + Math.Round(this.sh, 3));
			str.AppendLine("");
			str.AppendLine("蜗轮分度圆直径d2:    " + Math.Round(this.sd2, 3));
			str.AppendLine("蜗轮齿顶圆直径da2:   " + Math.Round(this.sda2, 3));
			str.AppendLine("蜗轮齿根圆直径df2:   " + Math.Round(this.sdf2, 3));
			str.AppendLine("蜗轮齿顶高ha2:       " + Math.Round(this.sha2, 3));
			str.AppendLine("蜗轮齿根高hf2:       " + Math.Round(this.shf2, 3));
			str.AppendLine("蜗轮全齿高h2:        " + Math.Round(this.sh, 3));
			str.AppendLine("");
			str.AppendLine("蜗杆分度圆弦齿高hh1: " + Math.Round(this.shn1h, 3));
			str.AppendLine("蜗杆轴向齿厚sch1:  " + Math.Round(this.ssx, 3));
			str.AppendLine("蜗杆法向齿高hch1:  " + Math.Round(this.ssn, 3));
			str.AppendLine("");
			str.AppendLine("蜗轮公法线跨齿数K2:  " + Math.Round(this.sk2, 0));
			str.AppendLine("蜗轮公法线长度Wk2:   " + Math.Round(this.swm2, 3));
			str.AppendLine("");
			str.AppendLine("  三、蜗杆精度");
			str.AppendLine("第Ⅰ组精度JD1:         " + this.cmbGear1T1.Text);
			str.AppendLine("第Ⅱ组精度JD2:         " + this.cmbGear1T2.Text);
			str.AppendLine("第Ⅲ组精度JD3:         " + this.cmbGear1T3.Text);
			str.AppendLine("蜗杆齿厚公差Ts1:       " + this.txtJ2_Ts1.Text);
			str.AppendLine("蜗轮齿厚公差Ts2:       " + this.txtJ2_Ts2.Text);
			str.AppendLine("Ess1中误差补偿部分EsΔ:" + this.txtJ2_Ess1_deta.Text);
			str.AppendLine("侧隙种类:              " + this.cmbJmin.Text);
			str.AppendLine("传动最小法向侧隙jnmin: " + this.txtJ_jnmin.Text);
			str.AppendLine("");
			str.AppendLine("公差组Ⅰ：");
			str.AppendLine("蜗杆切向综合公差ΔFi:      " + this.G1_Fi);
			str.AppendLine("蜗轮齿距累计公差ΔFp:      " + this.G1_Fp);
			str.AppendLine("蜗轮k个齿距累计公差ΔFpk:  " + this.G1_Fpk);
			str.AppendLine("蜗轮齿圈径向跳动公差ΔFr:  " + this.G1_Fr);
			str.AppendLine("蜗轮径向综合公差ΔF\"i:     " + this.G1_F2i);
			str.AppendLine("蜗轮副切向综合公差F'ic:    " + this.G1_F1ic);
			str.AppendLine("");
			str.AppendLine("公差组Ⅱ：");
			str.AppendLine("蜗杆一转螺旋线公差Δfh:    " + this.G2_fh);
			str.AppendLine("蜗杆螺旋线公差ΔfhL:       " + this.G2_fhL);
			str.AppendLine("蜗杆轴向齿距极限偏差Δfpx: " + this.G2_fpx);
			str.AppendLine("蜗杆轴向齿距累积公差ΔfpxL:" + this.G2_fpxL);
			str.AppendLine("蜗杆齿槽径向跳动公差Δfr:  " + this.G2_fr);
			str.AppendLine("蜗轮副切向综合公差Δf'ic:  " + this.G2_f1ic);
			str.AppendLine("蜗轮一齿切向综合公差Δf'i: " + this.G2_f1i);
			str.AppendLine("蜗轮一齿径向综合公差Δf''i:" + this.G2_f2i);
			str.AppendLine("蜗轮齿距极限偏差Δfpt:     " + this.G2_fpt);
			str.AppendLine("");
			str.AppendLine("公差组Ⅲ：");
			str.AppendLine("蜗杆齿形公差Δff1:         " + this.G3_ff1);
			str.AppendLine("蜗轮齿形公差Δff2:         " + this.G3_ff2);
			str.AppendLine("中心距极限偏差Δfa:        " + this.G3_fa);
			str.AppendLine("中间平面极限偏差Δfx:      " + this.G3_fx);
			str.AppendLine("轴交角极限偏差ΔF∑:       " + this.G3_fE);
			str.AppendLine("");
			// The generation date uses the current culture's short date format.
			str.AppendLine("生成日期：" + System.DateTime.Now.ToShortDateString());
			FileMethod fileMethod = new FileMethod();
			// WriteTextFileCreate receives the whole converted report in one call, so nothing is
			// appended across runs.
			fileMethod.WriteTextFileCreate(sFilePath, StringOperate.Big5Convert(str.ToString()), System.Text.Encoding.UTF8);
		}
		/// <summary>
		/// Reruns the whole calculation chain. tabTolerances_Click reads the team and G-prefixed
		/// fields, so it runs after updata1 and Updata2 and before updata4.
		/// </summary>
		private void toolCalculate_Click(object sender, System.EventArgs e)
		{
			// 刷新基础数据
			this.updata1();
			this.Updata2(true);
			this.tabTolerances_Click(null, null);
			this.updata4();
			string k = (Convert.ToDouble(this.txta.Text) / Convert.ToDouble(this.cmbM.Text) - (Convert.ToDouble(this.cmbd1.Text) + this.sd2) / (2.0 * Convert.ToDouble(this.cmbM.Text))).ToString();
		}
		/// <summary>
		/// Makes the worm button the selected one of the pair. Popup style marks the selection, so
		/// a click on the already-selected button does nothing and Updata2 is not rerun.
		/// </summary>
		private void btnGear1_Click(object sender, System.EventArgs e)
		{
			if (this.btnGear1.FlatStyle != FlatStyle.Popup)
			{
				this.btnGear1.FlatStyle = FlatStyle.Popup;
				// Swaps colours: the other button takes this button's previous back colour and
				// this one turns white.
				this.btnGear2.BackColor = this.btnGear1.BackColor;
				this.btnGear1.BackColor = Color.White;
				this.btnGear2.FlatStyle = FlatStyle.Standard;
				this.picIntl_D.Visible = true;
				this.picIntl_M.Visible = true;
				// Updata2(true) recalculates for the worm side; btnGear2 passes false for the
				// wheel side.
				this.Updata2(true);
			}
		}

		/// <summary>
		/// Mirror of btnGear1_Click for the wheel side. It leaves the picIntl pictures as they are.
		/// </summary>
		private void btnGear2_Click(object sender, System.EventArgs e)
		{
			if (this.btnGear2.FlatStyle != FlatStyle.Popup)
			{
				this.btnGear2.FlatStyle = FlatStyle.Popup;
				this.btnGear1.BackColor = this.btnGear2.BackColor;
				this.btnGear2.BackColor = Color.White;
				this.btnGear1.FlatStyle = FlatStyle.Standard;
				this.Updata2(false);
			}
		}

		private void numZ1_TextChanged(object sender, System.EventArgs e)
		{
			// An empty box is ignored whether or not chkDIY is checked. This lets the user clear
			// the text before typing a new tooth count.
			if (this.numZ1.Text.Equals(string.Empty) && !this.chkDIY.Checked || this.numZ1.Text.Equals(string.Empty) && this.chkDIY.Checked)
			{
				return;
			}
			try
			{
				this.Z1 = Convert.ToDouble(this.numZ1.Text);
				this.updata1();
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				// The handler is detached while the text is reset to "1", so the reset does not
				// re-enter this method. The text is set, but Z1 itself is not assigned here.
				this.numZ1.TextChanged -= new System.EventHandler(this.numZ1_TextChanged);
				this.numZ1.Text = "1";
				this.numZ1.TextChanged += new System.EventHandler(this.numZ1_TextChanged);
			}
		}
		/// <summary>
		/// Parses the wheel tooth count into Z2 and recalculates. A pitch-circle circumference over
		/// 4000 is treated as an error, e.g. sd2 = 1300 gives π·1300 ≈ 4084.
		/// </summary>
		private void numZ2_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.Z2 = Convert.ToDouble(this.numZ2.Text);
				this.updata1();
				if (Math.PI * this.sd2 > 4000)
				{
					// The exception is thrown only to reach the shared catch block, which alerts
					// the user and resets the value.
					throw new System.Exception("分度圆弧长大于4000，请您重新选择模数或齿数。");
				}
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				// Z2 is assigned directly because the handler is detached while the text is set to
				// "28", so it will not parse the new text itself.
				this.Z2 = 28;
				this.numZ2.TextChanged -= new System.EventHandler(this.numZ2_TextChanged);
				this.numZ2.Text = "28";
				this.numZ2.TextChanged += new System.EventHandler(this.numZ2_TextChanged);
			}
		}
		/// <summary>
		/// On a modulus change it rebuilds the cmbd1 list of worm pitch diameters for that modulus,
		/// selects the first entry and recalculates. Any failure resets the modulus to 2.5.
		/// </summary>
		private void cmbM_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// For 31.5 and 40 this is only a warning; the modulus is still accepted below.
				if ((this.cmbM.Text.Equals("31.5") || this.cmbM.Text.Equals("40")) && !this.chkDIY.Checked)
				{
					MessageBox.Show("您选择的模数不在《机械设计手册第六版——蜗杆的基本尺寸与参数》表中", "提示");
				}
				// m is assigned only when the parsed value differs from sm, so retyping the same
				// value does not reassign it.
				if (this.sm != Convert.ToDouble(this.cmbM.Text))
				{
					this.m = Convert.ToDouble(this.cmbM.Text);
				}
				if (Math.PI * this.sd2 > 4000)
				{
					throw new System.Exception("分度圆弧长大于4000，请您重新选择模数或齿数。");
				}
				string[] arrD1;
				// The switch matches the string form of sm, so only exact texts match. 2.5 gives
				// "2.5" and picks that list; a value such as 2.25 falls through to default.
				switch (this.sm.ToString())
				{
					case "1":
						arrD1 = new string[] {
							"18"
						};
						break;
					case "1.25":
						arrD1 = new string[] {
							"20",
							"22.4"
						};
						break;
					case "1.6":
						arrD1 = new string[] {
							"20",
							"28"
						};
						break;
					case "2":
						arrD1 = new string[] {
							"18",
							"22.4",
							"28",
							"35.5"
						};
						break;
					case "2.5":
						arrD1 = new string[] {
							"22.4",
							"28",
							"35.5",
							"45"
						};
						break;
					case "3.15":
						arrD1 = new string[] {
							"28",
							"35.5",
							"45",
							"56"
						};
						break;
					case "4":
						arrD1 = new string[] {
							"31.5",
							"40",
							"50",
							"71"
						};
						break;
					case "5":
						arrD1 = new string[] {
							"40",
							"50",
							"63",
							"90"
						};
						break;
					case "6.3":
						arrD1 = new string[] {
							"50",
							"63",
							"80",
							"112"
						};
						break;
					case "8":
						arrD1 = new string[] {
							"63",
							"80",
							"100",
							"140"
						};
						break;
					case "10":
						arrD1 = new string[] {
							"71",
							"90",
							"112",
							"160"
						};
						break;
					case "12.5":
						arrD1 = new string[] {
							"90",
							"112",
							"140",
							"200"
						};
						break;
					case "16":
						arrD1 = new string[] {
							"112",
							"140",
							"180",
							"250"
						};
						break;
					case "20":
						arrD1 = new string[] {
							"140",
							"160",
							"224",
							"315"
						};
						break;
					case "25":
						arrD1 = new string[] {
							"180",
							"200",
							"280",
							"400"
						};
						break;
					case "31.5":
						arrD1 = new string[] {
							"180",
							"200",
							"280",
							"400"
						};
						break;
					case "40":
						arrD1 = new string[] {
							"200",
							"280",
							"400"
						};
						break;
					//第二系列
					case "1.5":
						arrD1 = new string[] {
							"15"
						};
						break;
					case "3":
						arrD1 = new string[] {
							"30",
							"38",
							"48",
							"53"
						};
						break;
					case "3.5":
						arrD1 = new string[] {
							"38",
							"48",
							"48",
							"53",
							"60"
						};
						break;
					case "4.5":
						arrD1 = new string[] {
							"38",
							"48",
							"53",
							"60",
							"67",
							"75"
						};
						break;
					case "5.5":
						arrD1 = new string[] {
							"48",
							"53",
							"60",
							"67",
							"75",
							"85",
							"95"
						};
						break;
					case "6":
						arrD1 = new string[] {
							"48",
							"53",
							"60",
							"67",
							"75",
							"85",
							"95",
							"106"
						};
						break;
					case "7":
						arrD1 = new string[] {
							"53",
							"60",
							"67",
							"75",
							"85",
							"95",
							"106",
							"118"
						};
						break;
					case "12":
						arrD1 = new string[] {
							"85",
							"95",
							"106",
							"118",
							"132",
							"144",
							"170",
							"190"
						};
						break;
					case "14":
						arrD1 = new string[] {
							"106",
							"118",
							"132",
							"144",
							"170",
							"190",
							"300"
						};
						break;
					default:
						// The default list holds every diameter of both series. Its "第一系列" and
						// "第二系列" entries are header labels, not numbers.
						arrD1 = new string[] { "第一系列", "16", "18", "20", "22.4", "25", "28", "31.5", "35.5", "40", "45", "50", "56", "63", "71", "80", "90", "100", "112", "125", "140", "160", "180", "200", "224", "250", "280", "315", "355", "400", "第二系列", "15", "30", "38", "48", "53", "60", "67", "75", "85", "95", "106", "118", "132", "144", "170", "190", "300" };
						break;
				}
				if (arrD1 != null && arrD1.Length > 0)
				{
					this.cmbd1.Items.Clear();
					var cmbItems = this.cmbd1.Items;
					cmbItems.AddRange(arrD1);
					// When the default list is used, its first entry is a header label, so "16" is
					// selected instead.
					if (arrD1[0] == "第一系列")
					{
						this.cmbd1.Text = "16";
					}
					else
					{
						this.cmbd1.Text = arrD1[0];
					}
					// Setting cmbd1.Text above already fires cmbd1_TextChanged, which calls
					// updata1 and GetStandardZ1. This call recalculates once more with the final
					// list in place.
					this.updata1();
				}
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				// The handler is detached while the modulus text is restored to "2.5", so the
				// reset does not start a second rebuild of the list.
				this.cmbM.TextChanged -= new System.EventHandler(this.cmbM_TextChanged);
				this.cmbM.Text = "2.5";
				this.cmbM.TextChanged += new System.EventHandler(this.cmbM_TextChanged);
			}
			// Runs whether the block above succeeded or failed, so the numZ1 choices always follow
			// the current modulus and diameter texts.
			GetStandardZ1();
		}
		/// <summary>
		/// Rereads d1, Z1 and m from their controls before recalculating, so updata1 sees all three
		/// at once even if only the diameter changed.
		/// </summary>
		private void cmbd1_TextChanged(object sender, System.EventArgs e)
		{
			if (this.cmbd1.Text.Equals(string.Empty) && !this.chkDIY.Checked || this.cmbd1.Text.Equals(string.Empty) && this.chkDIY.Checked)
			{
				return;
			}
			try
			{
				this.d1 = Convert.ToDouble(this.cmbd1.Text);
				this.Z1 = Convert.ToDouble(this.numZ1.Text);
				this.m = Convert.ToDouble(this.cmbM.Text);
				this.updata1();
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				this.cmbd1.TextChanged -= new System.EventHandler(this.cmbd1_TextChanged);
				// The fallback diameter scales 22.4 by the modulus ratio to 2.5, rounded to 1
				// decimal. For example, m = 2.5 gives 22.4 and m = 4 gives 35.84, shown as 35.8.
				this.d1 = Math.Round(Convert.ToDouble(this.cmbM.Text) / 2.5 * 22.4, 1);
				this.cmbd1.Text = this.d1.ToString();
				this.cmbd1.TextChanged += new System.EventHandler(this.cmbd1_TextChanged);
			}
			GetStandardZ1();
		}

		/// <summary>
		/// Looks up the worm start counts in the Basic_Worm table for the current modulus and pitch
		/// diameter. It fills numZ1 with them and selects the first. When no row matches, it offers
		/// 1, 2, 4 and 6 and selects 1.
		/// </summary>
		private void GetStandardZ1()
		{
			double m = Convert.ToDouble(this.cmbM.Text);
			double d1 = Convert.ToDouble(this.cmbd1.Text);
			// The values are formatted into the SQL text with the current culture's number format.
			string sql = string.Format("select z1 from Basic_Worm where m = {0} and d1 = {1}", m, d1);
			DataTable dt = db.DBTable(sql);
			this.numZ1.Items.Clear();
			if (dt.Rows.Count > 0)
			{
				string[] arrZ1 = new string[dt.Rows.Count];
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					arrZ1[i] = dt.Rows[i][0].ToString();
				}
				this.numZ1.Items.AddRange(arrZ1);
				// Setting numZ1.Text fires numZ1_TextChanged when the text changes, which sets Z1
				// and runs updata1 again.
				this.numZ1.Text = dt.Rows[0][0].ToString();
			}
			else
			{
				string[] strZ1 = new string[] { "1", "2", "4", "6" };
				this.numZ1.Items.AddRange(strZ1);
				this.numZ1.Text = "1";
			}
		}

		/// <summary>
		/// Stores the pressure angle in ax. On a parse failure the text is set back to ax, which
		/// fires this handler again with the restored value.
		/// </summary>
		private void cmbA_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.ax = Convert.ToDouble(this.cmbA.Text);
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				this.cmbA.Text = ax.ToString();
			}
		}
		/// <summary>
		/// An empty text is skipped so the user can clear the box. A parse failure restores the
		/// text from shan.
		/// </summary>
		private void cmbHa_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (this.cmbHa.Text != "")
				{
					this.han = Convert.ToDouble(this.cmbHa.Text);
				}
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				this.cmbHa.Text = shan.ToString();
			}
		}

		/// <summary>
		/// Stores the clearance coefficient in cn. A parse failure restores the text from scn.
		/// </summary>
		private void cmbHc_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.cn = Convert.ToDouble(this.cmbHc.Text);
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				this.cmbHc.Text = Convert.ToString(this.scn);
			}
		}
		/// <summary>
		/// Stores the fillet coefficient in ppn. A parse failure restores the text from sppn.
		/// </summary>
		private void cmbFillet_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.ppn = Convert.ToDouble(this.cmbFillet.Text);
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				this.cmbFillet.Text = Convert.ToString(this.sppn);
			}
		}
		/// <summary>
		/// Updates x2n only when the typed value differs from sx2n, and mirrors the text into
		/// textBox3. Text that does not parse is ignored without any alert.
		/// </summary>
		private void txtX2_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (this.sx2n != Convert.ToDouble(this.txtX2.Text))
				{
					this.x2n = Convert.ToDouble(this.txtX2.Text);
					this.textBox3.Text = this.txtX2.Text;
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Copies the three precision grades and the thickness and backlash values into their
		/// boxes. It then clears all three bOk flags and refills the tab that is currently
		/// selected. The other tabs refill when they are next selected.
		/// </summary>
		private void tabTolerances_Click(object sender, System.EventArgs e)
		{
			this.cmbGear1T1.Text = this.team1.ToString();
			this.cmbGear1T2.Text = this.team2.ToString();
			this.cmbGear1T3.Text = this.team3.ToString();
			this.txtJ2_Ts1.Text = this.G2_Ts1;
			this.txtJ2_Ts2.Text = this.G2_Ts2;
			this.txtJ2_Ess1_deta.Text = this.G2_Ess1_deta;
			this.txtJ_jnmin.Text = this.Gx_jnmin;
			this.bOk3 = (this.bOk2 = (this.bOk1 = false));
			this.tabControl1_SelectedIndexChanged(null, null);
		}
		private void cmbJmin_TextChanged(object sender, System.EventArgs e)
		{
			// Jmin is assigned before Gx_jnmin is read, so the backlash box is filled after the
			// new kind is stored.
			this.Jmin = this.cmbJmin.Text;
			this.txtJ_jnmin.Text = this.Gx_jnmin;
		}
		/// <summary>
		/// Fills the boxes of the selected tolerance tab from the G-prefixed fields: index 0 is
		/// group I, index 1 is group II and any other index is group III. Each bOk flag makes its
		/// tab fill only once until tabTolerances_Click clears the flags.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.tabControl1.SelectedIndex == 0)
			{
				if (!this.bOk1)
				{
					this.txtJ_Fi.Text = this.G1_Fi;
					this.txtJ_Fp.Text = this.G1_Fp;
					this.txtJ_Fpk.Text = this.G1_Fpk;
					this.txtJ_Fr.Text = this.G1_Fr;
					this.txtJ_F2i.Text = this.G1_F2i;
					this.txtJ_F1ic.Text = this.G1_F1ic;
					this.bOk1 = true;
				}
				return;
			}
			if (this.tabControl1.SelectedIndex == 1)
			{
				if (!this.bOk2)
				{
					this.txtJ2_fh.Text = this.G2_fh;
					this.txtJ2_fhL.Text = this.G2_fhL;
					this.txtJ2_fpx.Text = this.G2_fpx;
					this.txtJ2_fpxL.Text = this.G2_fpxL;
					this.txtJ2_fr.Text = this.G2_fr;
					this.txtJ2_f1i.Text = this.G2_f1i;
					this.txtJ2_f2i.Text = this.G2_f2i;
					this.txtJ2_fpt.Text = this.G2_fpt;
					this.txtJ2_f1ic.Text = this.G2_f1ic;
					this.bOk2 = true;
					return;
				}
			}
			else
			{
				if (!this.bOk3)
				{
					this.txtJ3_ff1.Text = this.G3_ff1;
					this.txtJ3_ff2.Text = this.G3_ff2;
					this.txtJ3_fa.Text = this.G3_fa;
					this.txtJ3_fx.Text = this.G3_fx;
					this.txtJ3_FE.Text = this.G3_fE;
					this.bOk3 = true;
				}
			}
		}

		/// <summary>
		/// Reacts only when the text differs from team1, which stops the loop when
		/// tabTolerances_Click writes team1 back into this box. The parsed value is rounded to a
		/// short, e.g. "7.6" gives 8. Math.Round rounds halves to even, so "6.5" gives 6.
		/// </summary>
		private void cmbGear1T1_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (this.team1.ToString() != this.cmbGear1T1.Text)
				{
					this.team1 = (short)Math.Round(Convert.ToDouble(this.cmbGear1T1.Text));
					this.tabTolerances_Click(null, null);
				}
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				this.cmbGear1T1.Text = this.team1.ToString();
			}
		}

		/// <summary>
		/// Same logic as cmbGear1T1_TextChanged, applied to team2.
		/// </summary>
		private void cmbGear1T2_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (this.team2.ToString() != this.cmbGear1T2.Text)
				{
					this.team2 = (short)Math.Round(Convert.ToDouble(this.cmbGear1T2.Text));
					this.tabTolerances_Click(null, null);
				}
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				this.cmbGear1T2.Text = this.team2.ToString();
			}
		}

		/// <summary>
		/// Same logic as cmbGear1T1_TextChanged, applied to team3.
		/// </summary>
		private void cmbGear1T3_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (this.team3.ToString() != this.cmbGear1T3.Text)
				{
					this.team3 = (short)Math.Round(Convert.ToDouble(this.cmbGear1T3.Text));
					this.tabTolerances_Click(null, null);
				}
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				this.cmbGear1T3.Text = this.team3.ToString();
			}
		}
		/// <summary>
		/// Recalculates through updata4 only when the power differs from sP1. A parse failure
		/// restores the text from sP1.
		/// </summary>
		private void txtP1_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (Convert.ToDouble(this.txtP1.Text) != this.sP1)
				{
					this.P1 = Convert.ToDouble(this.txtP1.Text);
					this.updata4();
				}
			}
			catch (System.Exception err)
			{
				StringOperate.Alert(err.Message);
				this.txtP1.Text = Convert.ToString(this.sP1);
			}
		}
		/// <summary>
		/// Same logic for the worm speed against sN1, except that text that does not parse is
		/// ignored without any alert or reset.
		/// </summary>
		private void txtN1_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (Convert.ToDouble(this.txtN1.Text) != this.sN1)
				{
					this.N1 = Convert.ToDouble(this.txtN1.Text);
					this.updata4();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds a 17-row parameter table (name, symbol, value) for the worm (isGear1) or the
		/// wheel. It writes each row as a text custom property of the active configuration, exports
		/// the table to a temporary Excel file and inserts it into the document with the text
		/// report.
		/// </summary>
		private void InputExcel(bool isGear1)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add(new DataColumn("参数", typeof(string)));
			dt.Columns.Add(new DataColumn("代号", typeof(string)));
			dt.Columns.Add(new DataColumn("数值", typeof(string)));
			// 17 rows are created up front; the steps below fill indices 0 to 16 in order.
			for (int j = 0; j < 17; j++)
			{
				DataRow dr = dt.NewRow();
				dt.Rows.Add(dr);
			}
			// The precision entry joins the three grade numbers with dashes after a leading space,
			// e.g. " 7-8-8".
			string s = " " + this.team1.ToString() + "-" + this.team2.ToString() + "-" + this.team3.ToString();
			int n = 0;
			dt.Rows[n][0] = "轴向模数";
			dt.Rows[n][1] = "mn";
			dt.Rows[n][2] = this.sm.ToString();
			// Unless chkDIY is checked, a modulus missing from both cmbSort1 and cmbSort2 stops
			// the export before any property or file is written.
			if (n == 0 && !this.chkDIY.Checked)
			{
				if (!cmbSort1.Items.Contains(this.sm.ToString()) && !cmbSort2.Items.Contains(this.sm.ToString()))
				{
					MessageBox.Show("您无法直接插标准蜗杆参数表模数在机械设计史册第六版上找不到", "提示");
					return;
				}
			}
			n++;
			if (isGear1)
			{
				dt.Rows[n][0] = "蜗杆头数";
				dt.Rows[n][1] = "z";
				dt.Rows[n][2] = this.numZ1.Text;
			}
			else
			{
				dt.Rows[n][0] = "蜗轮齿数";
				dt.Rows[n][1] = "z";
				dt.Rows[n][2] = this.numZ2.Text;
			}
			n++;
			dt.Rows[n][0] = "齿形角";
			dt.Rows[n][1] = "a";
			dt.Rows[n][2] = this.cmbA.Text;
			n++;
			dt.Rows[n][0] = "齿顶高系数";
			dt.Rows[n][1] = "h";
			dt.Rows[n][2] = this.shan.ToString();
			n++;
			dt.Rows[n][0] = "导程角";
			dt.Rows[n][1] = "γ";
			dt.Rows[n][2] = this.txtGama.Text;
			n++;
			dt.Rows[n][0] = "螺旋方向";
			dt.Rows[n][1] = "";
			dt.Rows[n][2] = this.cmbDir.Text;
			n++;
			dt.Rows[n][0] = "径向变位系数";
			dt.Rows[n][1] = "xn";
			dt.Rows[n][2] = this.sx2n.ToString();
			n++;
			dt.Rows[n][0] = "蜗杆分度圆直径";
			dt.Rows[n][1] = "d1";
			dt.Rows[n][2] = this.cmbd1.Text;
			n++;
			dt.Rows[n][0] = "蜗轮齿数";
			dt.Rows[n][1] = "z2";
			dt.Rows[n][2] = this.numZ2.Text;
			n++;
			dt.Rows[n][0] = "精度等级";
			dt.Rows[n][1] = "";
			dt.Rows[n][2] = s;
			n++;
			dt.Rows[n][0] = "传动中心距";
			dt.Rows[n][1] = "a";
			dt.Rows[n][2] = this.txta.Text;
			n++;
			// Rows 11 and 12 describe the mating part. Row 12 has an empty name, so the loop below
			// renames both rows by their symbol column.
			if (isGear1)
				dt.Rows[n][0] = "配对蜗轮";
			else
				dt.Rows[n][0] = "配对蜗杆";
			dt.Rows[n][1] = "图号";
			dt.Rows[n][2] = "";
			n++;
			dt.Rows[n][0] = "";
			dt.Rows[n][1] = "齿数";
			if (isGear1)
				dt.Rows[n][2] = this.numZ2.Text;
			else
				dt.Rows[n][2] = this.numZ1.Text;
			n++;
			dt.Rows[n][0] = "蜗轮齿圈径向跳动公差";
			dt.Rows[n][1] = "Fr";
			dt.Rows[n][2] = this.G1_Fr;
			n++;
			dt.Rows[n][0] = "侧隙种类：";
			dt.Rows[n][1] = "";
			dt.Rows[n][2] = this.cmbJmin.Text;
			n++;
			dt.Rows[n][0] = "传动最小法向侧隙jnmin";
			dt.Rows[n][1] = "";
			dt.Rows[n][2] = this.txtJ_jnmin.Text;
			n++;
			dt.Rows[n][0] = "蜗杆齿厚公差";
			dt.Rows[n][1] = "Ts1";
			dt.Rows[n][2] = this.G2_Ts1;

			var swDoc = (ModelDoc2)AllData.iSwApp.ActiveDoc;
			if (swDoc != null)
			{
				string configName = "";
				// configName stays empty when there is no active configuration, and that empty
				// name is passed to get_CustomPropertyManager.
				object defaultConfig = swDoc.ConfigurationManager.ActiveConfiguration;
				if (defaultConfig != null)
				{
					configName = (defaultConfig as Configuration).Name; // 获取激活的配置名称
				}
				CustomPropertyManager PropManager = swDoc.Extension.get_CustomPropertyManager(configName); // 获得当前指定配置的属性集对象
				//更换表格参数名称
				foreach (DataRow row in dt.Rows)
				{
					string ValName = row[0].ToString();
					if (row[1].ToString().Trim() == "图号")
					{
						ValName = "配对齿轮图号";
					}
					else if (row[1].ToString().Trim() == "齿数")
					{
						ValName = "配对齿轮齿数";
					}
					string ValValue = row[2].ToString();
					//重新存储自定义属性
					PropManager.Delete(ValName); 
					PropManager.Add2(ValName, (int)swCustomInfoType_e.swCustomInfoText, ValValue);
				}
			}

			string excelExtension = PSetUp.ExcelExtension;
			ExcelOperate excelOperate = new ExcelOperate();
			// When bHasSetUpExcel2 returns 0, bHasSetUpExcel is tried as a second check. The
			// export stops only if that check also fails.
			int setUp = excelOperate.bHasSetUpExcel2();
			if (setUp == 0){
				if (!excelOperate.bHasSetUpExcel()){
					StringOperate.Alert("您没有安装Excel软件，无法插入Excel参数表！");
					return;
				}
			}
			// Using the current tick count in the file name gives each export its own temporary
			// file.
			string tempPath = System.IO.Path.GetTempPath() + System.DateTime.Now.Ticks.ToString() + excelExtension;
			//将表格内容转化为繁体中文
			dt = StringOperate.Big5Convert(dt);
			// The cutoff is the moment the export starts. Only Excel processes started after it
			// are killed below, so an Excel session the user had open earlier is left running.
			DateTime sTime = System.DateTime.Now;
			// A failed Excel export is ignored, and the insertion below is still attempted with
			// the same path.
			try
			{
				excelOperate.SetExcelFromTableCOM(dt, tempPath, null, false, true);
			}
			catch
			{ }

			// Without an active document, the custom properties, insertion and process cleanup are
			// all skipped.
			if (swDoc != null)
			{
				//选择工作表
				swDoc.Extension.SelectByID2("工作表", "OLEITEM", 0, 0, 0, false, 0, null, 0);
				//插入参数表Excel
				bool status = swDoc.InsertObjectFromFile(tempPath, false, 0, 0, 0);

				//插入文本文件
				string f_path = AllData.StartUpPath + "\\gear\\report.txt";

				// The report is rewritten on every export at a fixed path under the start-up
				// folder, then inserted as a second object.
				gOutputText(f_path);
				//插入文本报告
				status = swDoc.InsertObjectFromFile(f_path, false, 0, 0, 0);
				//因为插入Excel成功以后，会显示Excel报表，所以应该把EXCEL的进程关闭；但只能关闭最近生成的进程，防止关闭客户电脑上正在运行的EXCEL程序
				Process[] p = Process.GetProcessesByName("EXCEL");
				foreach (var item in p)
				{
					// A result of 1 means the process started strictly after sTime.
					int n2 = DateTime.Compare(item.StartTime, sTime);
					if (n2 == 1)
					{
						try
						{
							// A failed Kill, such as on a process that has already exited, is
							// ignored so that the remaining processes are still checked.
							item.Kill();
						}
						catch { }
					}
				}
				// The view is fitted to the window after both objects are inserted.
				swDoc.ViewZoomtofit2();
				System.GC.Collect();
			}
		}
	}
}
