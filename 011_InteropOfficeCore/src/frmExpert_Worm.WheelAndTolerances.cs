/*
 * Builds a worm-wheel part in SolidWorks and works out worm-gear tolerance values from lookup
 * tables in the gear database. JKXGear takes tooth-profile points from GetPoints and writes the
 * form's sizes into named dimensions of a part template. It then sketches one tooth space as a
 * spline, a mirror and two closing arcs, cuts it along a helix, and repeats the cut around the
 * axis. Each tolerance property runs one "select top 1" query keyed on the form's grade, module,
 * diameter or centre-distance fields and divides the found value by 1000. Composite properties add
 * or scale other properties. The event handlers switch the input combo boxes between fixed and
 * editable and filter the keys typed into the module box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using SldWorks = SolidWorks.Interop.sldworks;
using SwConst = SolidWorks.Interop.swconst;

namespace Interop.Office.Core
{
    partial class frmExpert_Worm : System.Windows.Forms.Form
    {
        #region 工作表路径

        /// <summary>
        /// 创建蜗轮
        /// </summary>
        private bool JKXGear()
        {
            // The returned 101×2 array holds profile points in millimetres in rows 0 up to a
            // count. Row 100 is reserved: column 0 holds the index of the last valid point and
            // column 1 holds the lead value computed in GetPoints.
            double[,] Pts = this.GetPoints(true);
            // RoPts is the last valid row, so the spline and the outer arc read rows 0 to RoPts
            // inclusive.
            short RoPts = System.Convert.ToInt16(Pts[100, 0]);
            double halfPci = Pts[100, 1];

            // GetPoints already caps the root x at 0.8 of the next point's x; this sets a floor at
            // half of it. For example, with Pts[1,0] = 2 and Pts[0,0] = 0.5, the root x becomes 1.
            if (Pts[0, 0] < (Pts[1, 0] / 2))
            {
                Pts[0, 0] = Pts[1, 0] / 2;
            }

            // Creates the document from WGear.prtdot in the gear folder under the start-up path. A
            // null result means no part was created, and the build reports failure.
            SldWorks.ModelDoc2 iSwModel = (SldWorks.ModelDoc2)AllData.NewDoc(false, false, AllData.StartUpPath + "\\gear\\WGear.prtdot");
            if (iSwModel == null) { return false; }
            // ActivateDoc returns the document that is now active; that result is checked for null
            // again below.
            iSwModel = (SldWorks.ModelDoc2)AllData.iSwApp.ActivateDoc(iSwModel.GetTitle());

            if (iSwModel == null) { return false; }
            // The window title is built from the tooth count and the module text.
            iSwModel.SetTitle2(StringOperate.Big5Convert("蜗轮" + sZ2.ToString() + "×" + cmbM.Text));

            // Form sizes are in millimetres, but SetSystemValue2 takes system units (metres),
            // which is why every value is divided by 1000. Each template dimension is addressed as
            // "name@sketch".
            SldWorks.Dimension D1 = (SldWorks.Dimension)iSwModel.Parameter("m@草图1");
            D1.SetSystemValue2(this.sm / 1000, (int)SwConst.swSetValueInConfiguration_e.swSetValue_InThisConfiguration);//模数

            D1 = (SldWorks.Dimension)iSwModel.Parameter("rf2@草图1");
            D1.SetSystemValue2(this.srf2 / 1000, (int)SwConst.swSetValueInConfiguration_e.swSetValue_InThisConfiguration);

            D1 = (SldWorks.Dimension)iSwModel.Parameter("a@草图1");
            D1.SetSystemValue2(this.sa / 1000, (int)SwConst.swSetValueInConfiguration_e.swSetValue_InThisConfiguration);//压力角

            D1 = (SldWorks.Dimension)iSwModel.Parameter("a@草图2");
            D1.SetSystemValue2(this.sa / 1000, (int)SwConst.swSetValueInConfiguration_e.swSetValue_InThisConfiguration);//压力角

            D1 = (SldWorks.Dimension)iSwModel.Parameter("rg2@草图1");
            D1.SetSystemValue2(this.srg2 / 1000, (int)SwConst.swSetValueInConfiguration_e.swSetValue_InThisConfiguration);

            D1 = (SldWorks.Dimension)iSwModel.Parameter("d1@草图2");
            D1.SetSystemValue2(this.sd1 / 1000, (int)SwConst.swSetValueInConfiguration_e.swSetValue_InThisConfiguration);

            D1 = (SldWorks.Dimension)iSwModel.Parameter("B2@草图1");

            // Only this call's return code is checked. A nonzero code shows a message, but the
            // build still continues.
            int swErr = D1.SetSystemValue2(this.sb2 / 1000, (int)SwConst.swSetValueInConfiguration_e.swSetValue_InThisConfiguration);
            if (swErr != 0)
            {
                MessageBox.Show("设置尺寸有误：返回值为" + swErr.ToString());
            }
            ConstMethod CM = new ConstMethod();
            //孔径=齿顶圆直径/4
            double boreDia = sda2 / 4;
            // The bore is taken as a quarter of sda2, so sda2 = 200 gives a 50 mm bore.
            // getKeyValue returns the keyway width and t1 for that bore. If either is zero, the
            // hole and keyway dimensions keep their template values.
            float[] key = CM.getKeyValue((float)boreDia);
            double keyWidth = key[0];//槽宽
            double keyT1 = key[1];//t1参数
            if (key[0] != 0 && key[1] != 0)
            {

                D1 = (SldWorks.Dimension)iSwModel.Parameter("hole@草图1");
                D1.SetSystemValue2(boreDia / 1000, (int)SwConst.swSetValueInConfiguration_e.swSetValue_InThisConfiguration);

                D1 = (SldWorks.Dimension)iSwModel.Parameter("键槽宽度@键槽草图");
                D1.SetSystemValue2(keyWidth / 1000, (int)SwConst.swSetValueInConfiguration_e.swSetValue_InThisConfiguration);

                D1 = (SldWorks.Dimension)iSwModel.Parameter("t1@键槽草图");
                // The t1 dimension receives keyT1 plus the bore radius. For a 50 mm bore with
                // keyT1 = 3.3 that is 28.3 mm, set as 0.0283 m.
                D1.SetSystemValue2((keyT1 + boreDia / 2) / 1000, (int)SwConst.swSetValueInConfiguration_e.swSetValue_InThisConfiguration);
            }

            iSwModel.ClearSelection();
            // The profile sketch is opened on the front plane. The InsertSketch2 call at the end
            // of the drawing steps toggles sketch mode off again.
            iSwModel.Extension.SelectByID2("前视基准面", "PLANE", 0, 0, 0, false, 0, null, 0);
            iSwModel.InsertSketch2(true);
            iSwModel.ShowNamedView2(StringOperate.CEN("*正视于"), 0);
            // Dividing a millimetre diameter by 2000 gives a radius in metres for the zoom box.
            iSwModel.ViewZoomTo2(-sda2 / 2000, -sda2 / 2000, 0, sd2 / 2000, sd2 / 2000, 0);

            // This construction line runs from the origin up the y axis to the pitch radius. It
            // becomes "Line1", the mirror axis used below.
            SldWorks.SketchSegment Centrline = (SldWorks.SketchSegment)iSwModel.CreateLine2(0.0, 0.0, 0.0, 0, (sd2 / 2000), 0.0);
            Centrline.ConstructionGeometry = true;
            iSwModel.ClearSelection();

            iSwModel.ViewZoomTo2((Pts[1, 0] / 1000), (Pts[1, 1] / 1000), 0.0, Pts[RoPts, 0] / 1000, Pts[RoPts, 1] / 1000, 0.0);

            // The loop runs i from 0 to RoPts inclusive, so RoPts + 1 points go into one spline.
            // The first argument counts the points still to come, reaching 0 on the last call.
            for (short i = 0; !(i > RoPts); i++)
            {
                iSwModel.SketchSpline(RoPts - i, (Pts[i, 0]) / 1000, (Pts[i, 1]) / 1000, 0);
            }
            //画齿顶圆弧
            iSwModel.CreateArcVB(0.0, 0.0, 0.0, (Pts[0, 0]) / 1000, (Pts[0, 1]) / 1000,
                0.0, -(Pts[0, 0]) / 1000, Pts[0, 1] / 1000, 0.0, 1);

            //镜像
            iSwModel.Extension.SelectByID2("Arc1", "SKETCHSEGMENT", 0, 0, 0, true, 0, null, 0);
            // The mirror selects the entities by their default names Arc1, Spline1 and Line1. It
            // therefore relies on these being the first arc, spline and line created in this
            // sketch.
            iSwModel.Extension.SelectByID2("Spline1", "SKETCHSEGMENT", 0, 0, 0, true, 0, null, 0);
            iSwModel.Extension.SelectByID2("Line1", "SKETCHSEGMENT", 0, 0.1380129818282, 0, true, 0, null, 0);
            // Mirroring the flank and root arc about the centreline gives both sides of the tooth
            // space.
            iSwModel.SketchMirror();
            iSwModel.ClearSelection();


            // This outer arc runs from the last profile point to its mirror image at -x and closes
            // the outline.
            iSwModel.CreateArcVB(0.0, 0.0, 0.0, Pts[RoPts, 0] / 1000, Pts[RoPts, 1] / 1000,
              0.0, -(Pts[RoPts, 0]) / 1000, Pts[RoPts, 1] / 1000, 0.0, 1);
            iSwModel.InsertSketch2(true);

            SldWorks.SelectionMgr swSelMgr = (SldWorks.SelectionMgr)iSwModel.SelectionManager;
            // After the sketch is closed it is still selected, so the first selected object is
            // taken as the profile sketch feature.
            SldWorks.Feature swFeature = (SldWorks.Feature)
                swSelMgr.GetSelectedObject5(1);//旋转草图草图


            // When the sketch is not selected, the user is asked to select it by hand and it is
            // read again; with none selected the build stops.
            if (swFeature == null)
            {
                StringOperate.Alert("请手工选中当前创建的草图，然后单击【确定】按钮！");
                swFeature = (SldWorks.Feature)swSelMgr.GetSelectedObject5(1);
                if (swFeature == null) { return false; }
            }

            iSwModel.ClearSelection();


            // 草图2 is the template sketch that carries the d1 and a dimensions; it is selected with
            // mark 1 as the helix base.
            iSwModel.Extension.SelectByID2("草图2", "SKETCH", 0, 0, 0, false, 1, null, 0);

            //创建螺旋线
            //右旋
            if (cmbDir.Text.Equals("右旋"))
                iSwModel.InsertHelix(true, true, false, false, 0, spz1 * 0.5 / 1000, spz1 / 1000, 0.75, 0d, 0d);
            else
                iSwModel.InsertHelix(false, true, false, false, 0, spz1 * 0.5 / 1000, spz1 / 1000, 0.75, 0d, 0d);

            // The two helix calls differ only in their first argument, chosen by whether the hand
            // text equals 右旋. The remaining arguments, including the two sizes built from spz1,
            // are the same for both hands.
            iSwModel.ClearSelection();

            // The sweep tells its inputs apart by selection mark: the profile sketch is selected
            // with mark 1 and the helix is appended with mark 4 as the path.
            bool boolstatus = iSwModel.Extension.SelectByID2(swFeature.Name, "SKETCH", 0, 0, 0,
                false, 1, null, 0);

            //选择扫描线螺旋线
            bool boolstatus1 = iSwModel.Extension.SelectByID2(StringOperate.CEN("螺旋线/涡状线1"), "REFERENCECURVES", 0, 0, 0,
                        true, 4, null, 0);
            //插入切除-扫描
            SldWorks.Feature I_SweepFeat = iSwModel.FeatureManager.InsertCutSwept3(false, true, 0,
                false, false, 0, 0, false, 0.0, 0.0, 0, 0, true, true, 0, true);
            // InsertCutSwept3 returns null when the cut could not be built, which leads to the
            // manual fallback below.
            iSwModel.ClearSelection();

            // When the sweep fails, the user makes it by hand and selects it before the pattern
            // goes on; with none selected the build stops.
            if (I_SweepFeat == null)
            {
                StringOperate.Alert("切除扫描齿形没有成功，请手工操作切除扫描，并选中此特征，然后单击【确定】按钮！");
                I_SweepFeat = (SldWorks.Feature)swSelMgr.GetSelectedObject5(1);
                if (I_SweepFeat == null) { return false; }
            }

            //阵列
            iSwModel.Extension.SelectByID2(I_SweepFeat.Name, "BODYFEATURE", 0, 0, 0,
                            false, 4, null, 0);
            // The circular pattern takes the feature to repeat with mark 4 and the axis 基准轴1 with
            // mark 1.
            iSwModel.Extension.SelectByID2("基准轴1", "AXIS", 0, 0, 0,
                            true, 1, null, 0);
            // This makes sZ2 instances spaced 2π/sZ2 radians apart. For example, 40 teeth gives
            // about 0.157 rad (9°) per step.
            iSwModel.FeatureManager.FeatureCircularPattern2((int)sZ2,
                System.Math.PI * 2 / sZ2, false, "NULL", true);

            //设置单一视图
            iSwModel.ShowNamedView2(StringOperate.CEN("*等轴测"), 7);
            iSwModel.ViewZoomtofit2();
            iSwModel.SetUserPreferenceToggle(198, true);
            //设置属性
            SolidWorksMethod SW = new SolidWorksMethod();
            // The tooth count, module, pressure-angle text and lead angle are stored as text
            // custom properties on the model.
            SW.SetAtrByModel("齿数", sZ2.ToString(), iSwModel);
            SW.SetAtrByModel("模数", sm.ToString(), iSwModel);
            SW.SetAtrByModel("压力角", cmbA.Text, iSwModel);
            SW.SetAtrByModel("导程角", srr.ToString(), iSwModel);

            //蜗轮数
            SldWorks.Dimension patternCount = (SldWorks.Dimension)iSwModel.Parameter("D1@阵列(圆周)1");
            // If the pattern count dimension is found it is renamed to Z; otherwise the step is
            // skipped and the build still succeeds.
            if (patternCount != null)
                patternCount.Name = "Z";
            return true;

        }
        #endregion

        #region 变形齿轮1

        /// <summary>
        /// 切向综合公差
        /// </summary>
        private string G1_Fi
        {

            get
            {
                // A cell stored as "-" cannot be converted in the lookups, so they return "-"
                // unchanged. Here "-" counts as zero.
                string Fp = G1_Fp;
                string Ff2 = G3_ff2;
                double G_Fp = 0, G_Ff2 = 0;
                if (Fp != "-")
                    G_Fp = System.Convert.ToDouble(Fp);
                if (Ff2 != "-")
                    G_Ff2 = System.Convert.ToDouble(Ff2);

                // The result is Fp plus ff2, rounded to 3 places. For example, 0.045 + 0.012 gives
                // 0.057.
                double Fi = G_Fp + G_Ff2;
                Fi = Math.Round(Fi, 3);
                return Fi.ToString();
            }
        }

        /// <summary>
        /// 小齿轮齿距极限偏差
        /// </summary>
        private string G1_Fp
        {
            get
            {
                // The lookup key is the circumference, π·sd2; sd2 = 100 gives about 314.16. Rows
                // are taken in ID order, and the first row whose L is at or above that value
                // supplies the grade column named by cmbGear1T1.
                double Ls1 = Math.PI * sd2;
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T1.Text) + "] from [W1_Fp] where L >=" + Ls1.ToString() + " order by [ID] ASC";

                // If no row matches, g is null and the result stays "0".
                object g = db.FirstValue(strSql);
                string Gg ="0";
                if (g != null)
                {
                    try
                    {
                        // Table values are divided by 1000, so 45 becomes 0.045. If the cell is
                        // not numeric, the conversion fails silently and the raw text, such as
                        // "-", is returned.
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }
        /// <summary>
        /// 小齿轮齿距累积极限偏差
        /// </summary>
        private string G1_Fpk
        {
            get
            {
                // This returns exactly the same value, and runs the same query, as G1_Fp.
                return G1_Fp;
            }
        }

        /// <summary>
        /// 齿距重复度
        /// </summary>
        private string G1_Fr
        {

            get
            {
                double dm = sd2;
                // The column is named by team1. The row is the first, in ID order, with d2 at or
                // above sd2 and Mmax at or above the module.
                string strSql = "select top 1 [" + this.team1.ToString() + "] from [W1_Fr] where d2>=" +
                    dm.ToString() + " and Mmax >=" + SqlNumber(cmbM.Text) + " order by ID ASC";
                object g = db.FirstValue(strSql);
                string Gg = "0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 齿距累积误差
        /// </summary>
        private string G1_F2i
        {
            get
            {
                double dm = sd2;
                // Both limits must hold: d2 at or above sd2 and Mmax at or above the module text.
                // A non-numeric module becomes NULL in the query, so no row matches and "0" is
                // returned.
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T1.Text) + "] from [W1_F2i] where d2>=" +
                    dm.ToString() + " and Mmax >=" + SqlNumber(cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg = "0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 切向综合总公差
        /// </summary>
        private string G1_F1ic
        {
            get
            {
                double Fp = 0, F2ic = 0;
                // Asking for G2_f1ic in turn evaluates G2_f1i, G2_fpt, G3_ff2 and G2_fh, so this
                // property runs several database queries.
                string fp = G1_Fp;
                string f2ic = G2_f1ic;//蜗轮切向
                if (fp != "-")
                    Fp = System.Convert.ToDouble(fp);
                if (f2ic != "-")
                    F2ic = System.Convert.ToDouble(f2ic);
                return Math.Round(Fp + F2ic, 3).ToString();
            }
        }
        #endregion

        #region 工作表齿轮2

        /// <summary>
        ///  齿高极限偏差
        /// </summary>
        private string G2_fh
        {

            get
            {
                // The grade column comes from cmbGear1T2, and the only key is the module, matched
                // against Mmax.
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T2.Text) + "] from [W2_fh] where Mmax >=" +
                    SqlNumber(this.cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg = "0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }
        /// <summary>
        ///公法线长度变动公差
        /// </summary>
        private string G2_fhL
        {
            get
            {
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T2.Text) + "] from [W2_fhL] where Mmax >=" + SqlNumber(cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg ="0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }

        }

        /// <summary>
        /// 齿距极限偏差
        /// </summary>
        private string G2_fpx
        {
            get
            {
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T2.Text) + "] from [W2_fpx] where Mmax >=" +
                    SqlNumber(this.cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg = "0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 公法线平均长度极限偏差
        /// </summary>
        private string G2_fpxL
        {
            get
            {
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T2.Text) + "] from [W2_fpxL] where Mmax >=" + SqlNumber(this.cmbM.Text) +
                    " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg ="0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }

        }
        /// <summary>
        /// 齿圈径向跳动公差
        /// </summary>
        private string G2_fr
        {
            get
            {
                // The key is the worm diameter text from cmbd1, matched against d1, together with
                // the module matched against Mmax.
                string d1 = this.cmbd1.Text;
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T2.Text) + "] from [W2_fr] where d1>=" +
                    SqlNumber(d1) + " and Mmax >=" + SqlNumber(this.cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg = "0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 公法线长度变动公差
        /// </summary>
        private string G2_f1i
        {
            get
            {
                double fpt = 0, ff2 = 0;
                string Fpt = G2_fpt;//齿圈轴向
                string Ff2 = G3_ff2;//蜗杆轴向
                if (Fpt != "-")
                    fpt = System.Convert.ToDouble(Fpt);
                if (Ff2 != "-")
                    ff2 = System.Convert.ToDouble(Ff2);
                // The result is 0.6 times the sum, rounded to 3 places. For example, 0.6 × (0.020
                // + 0.012) = 0.0192, which rounds to 0.019.
                double F1i = 0.6 * (fpt + ff2);
                F1i = Math.Round(F1i, 3);
                return F1i.ToString();
            }
        }

        /// <summary>
        /// 齿距累积总偏差
        /// </summary>
        private string G2_f2i
        {
            get
            {
                double dm = sd2;
                // This reads the same W1_F2i table as G1_F2i, but takes the column named by
                // cmbGear1T2.
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T2.Text) + "] from [W1_F2i] where d2>=" +
                    dm.ToString() + " and Mmax >=" + SqlNumber(cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg = "0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 齿距极限偏差
        /// </summary>
        private string G2_fpt
        {
            get
            {
                double dm = sd2;
                // Rows are chosen by wheel diameter sd2 against d2 and by module against Mmax.
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T2.Text) + "] from [W2_fpt] where d2>=" +
                    dm.ToString() + " and Mmax >=" + SqlNumber(cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg ="0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 切向综合总公差
        /// </summary>
        private string G2_f1ic
        {
            get
            {
                string f1i = G2_f1i;
                string fh = G2_fh;
                double f1 = 0, fh2 = 0;
                if (f1i != "-")
                    f1 = System.Convert.ToDouble(f1i);
                if (fh != "-")
                    fh2 = System.Convert.ToDouble(fh);
                // The result is 0.7 times the sum of G2_f1i and G2_fh, rounded to 3 places. For
                // example, 0.7 × (0.019 + 0.030) = 0.0343, which rounds to 0.034.
                double f1ic = 0.7 * (f1 + fh2);
                f1ic = Math.Round(f1ic, 3);
                return f1ic.ToString();

            }
        }
        #endregion

        #region 工作表齿轮3

        /// <summary>
        /// 齿面接触斑点
        /// </summary>
        private string G3_ff1
        {
            get
            {
                // This reads table W2_ff1 with the grade column from cmbGear1T3, keyed on module
                // only.
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T3.Text) + "] from [W2_ff1] where Mmax >=" +
                     SqlNumber(cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg ="0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 接触线轮廓误差
        /// </summary>
        private string G3_ff2
        {
            get
            {
                double dm = sd2;
                // G1_Fi and G2_f1i both read this value.
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T3.Text) + "] from [W3_ff2] where d2>=" +
                    dm.ToString() + " and Mmax >=" + SqlNumber(cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg ="0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();

                }
                return Gg;

            }
        }

        /// <summary>
        /// 接触斑点位置偏差
        /// </summary>
        private string G3_fa
        {
            get
            {
                // The key is the centre-distance text from txta, matched against column a.
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T3.Text) + "] from [W3_fa] where [a] >=" + SqlNumber(this.txta.Text) +
                    " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg ="0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 齿厚极限偏差
        /// </summary>
        private string G3_fx
        {
            get
            {
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T3.Text) + "] from [W3_fx] where [a] >=" + SqlNumber(this.txta.Text) +
                    " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg = "0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 接触斑点沿齿宽扇形公差
        /// </summary>
        private string G3_fE
        {
            get
            {
                // The key is the face width sb2 against column b2.
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T3.Text) + "] from [W3_fE] where b2 >=" + this.sb2.ToString() +
                    " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg ="0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        #endregion

        #region 侧隙

        /// <summary>
        /// 工作齿面法向齿厚上偏差
        /// </summary>
        private string G2_Ts1
        {
            get
            {
                // This uses the cmbGear1T2 grade column with module against Mmax, the same keys as
                // G2_Ts2, which reads W2_Ts2.
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T2.Text) + "] from [W2_Ts1] where Mmax >=" + SqlNumber(cmbM.Text) +
                    " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg ="";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;

            }
        }

        /// <summary>
        /// 工作齿面法向齿厚下偏差
        /// </summary>
        private string G2_Ts2
        {
            get
            {
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T2.Text) + "] from [W2_Ts2] where Mmax >=" + SqlNumber(cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg = "0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 齿厚公差
        /// </summary>
        private string G2_Ess1_deta
        {
            get
            {
                // Both centre distance (column a) and module (Mmax) limit the row.
                string strSql = "select top 1 [" + SqlColumn(this.cmbGear1T2.Text) + "] from [Wx_Ess1_deta] where [a] >=" + SqlNumber(this.txta.Text) + " and Mmax>=" + SqlNumber(this.cmbM.Text) + " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg = "0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }
        /// <summary>
        /// 法向侧隙最小减薄量
        /// </summary>
        private string Gx_jnmin
        {
            get
            {
                // The column is named by the text of cmbJmin. The centre-distance text from txta
                // is compared with column w.
                string strSql = "select top 1 [" + SqlColumn(this.cmbJmin.Text) + "] from [Wx_jnmin] where [w] >=" + SqlNumber(this.txta.Text) +
                    " order by [ID] ASC";
                object g = db.FirstValue(strSql);
                string Gg = "0";
                if (g != null)
                {
                    try
                    {
                        g = System.Convert.ToDouble(g) / 1000;
                    }
                    catch { }
                    Gg = g.ToString();
                }
                return Gg;
            }
        }

        /// <summary>
        /// 将输入文本转换为SQL数值，非数值时返回NULL
        /// </summary>
        private static string SqlNumber(string text)
        {
            double value;
            // Parsing uses the invariant culture, and "R" formatting writes a round-trippable
            // number with a '.' separator. For example, "2.5" gives "2.5" and "abc" gives NULL. A
            // comparison with NULL is never true in SQL, so the lookup returns no row.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return value.ToString("R", CultureInfo.InvariantCulture);
            return "NULL";
        }

        /// <summary>
        /// 转义SQL列名
        /// </summary>
        private static string SqlColumn(string name)
        {
            // Doubling every ']' keeps the name inside its square brackets; for example, a]b
            // becomes a]]b. A null name becomes an empty column name.
            return (name ?? "").Replace("]", "]]");
        }

        #endregion

        #region 基本参数
        private DBMethod db
        {
            get
            {
                // The gear database is opened the first time it is used and kept in gearDb.
                if (gearDb == null)
                {
                    gearDb = AllData.getDBMethod(dbnames.gear);
                }
                return gearDb;
            }
        }
        /// <summary>
        /// 绘制渐开线；获取齿轮坐标点集
        /// </summary>
        internal double[,] GetPoints(bool gagb)
        {
            double ppx1 = 0;
            // Row 100 is kept free for the point count and the lead value. The point loops are
            // capped so they never reach it.
            double[,] Bs = new double[101, 2];
            double Lf1, Lf2, Lf3;
            string swRevision = AllData.iSwApp.RevisionNumber();
            double sk1 = Math.PI * sm / 2;//轮齿齿槽的弧长
            double r, ra, rf;
            double sz = this.sZ2;
            // r is the module times the tooth count. ra, r times the cosine of sat, is the
            // diameter the involute is generated from; the formulas halve it to get a radius.
            r = sm * sz;
            rf = this.sdf2;
            double rq = this.sda2;

            ra = r * Math.Cos(sat);
            // Inv is the involute function, and sk1 is half of π·sm. The angle is negated so the
            // profile sits on the +x side of the y axis before it is mirrored.
            Lf3 = (Math.PI * sm - sk1) / r - Inv(sat);// 前参数求出齿形角对应的斜齿轮坐标系X'轴与渐开线起始与K点连线之角度（设为B角〉因啮合线为一斜线
            Lf3 = -Lf3;
            // 基圆半径与齿形半径大小关系求出进行刀齿线的循环次数
            if (ra > rf + sppn * 2 * sm)
            {
                Lf2 = 0;
            }
            else
            {
                // If ra is below rf + 2·sppn·sm, generation starts at the arc-cosine angle instead
                // of 0, so the curve starts near radius rf/2 + sppn·sm.
                Lf2 = Math.Acos(ra / 2 / (rf / 2 + sppn * sm));
            }
            short ssre = 1;
            // Starting from Lf2, this loop steps the parameter by 0.02 and counts points. It stops
            // when the rotated y value exceeds rq/1.8, when the count passes 95, or when the
            // parameter passes 2. ssre starts at 1, so it never exceeds 96.
            for (Lf1 = Lf2; Lf1 <= 2; Lf1 = Lf1 + 0.02)
            {
                double Gt1 = ra / 2 * Math.Sin(Lf3) * (Math.Sin(Lf1) - Lf1 * Math.Cos(Lf1)) + ra / 2 * Math.Cos(Lf3) * (Math.Cos(Lf1) + Lf1 * Math.Sin(Lf1));
                ssre++;

                if (Gt1 > rq / 1.8 || ssre > 95)
                {
                    break;
                }
            }

            Lf1 = Lf2;
            // Rows 0 to ssre inclusive are filled, which is at most 97 rows.
            for (long i = 0; !(i > ssre); i++)
            {

                Bs[i, 0] = ra / 2 * Math.Cos(Lf3) * (Math.Sin(Lf1) - Lf1 * Math.Cos(Lf1)) - ra / 2 * Math.Sin(Lf3) * (Math.Cos(Lf1) + Lf1 * Math.Sin(Lf1));
                Bs[i, 1] = ra / 2 * Math.Sin(Lf3) * (Math.Sin(Lf1) - Lf1 * Math.Cos(Lf1)) + ra / 2 * Math.Cos(Lf3) * (Math.Cos(Lf1) + Lf1 * Math.Sin(Lf1));
                Lf1 = Lf1 + 0.02;
            }

            Lf3 = Math.Abs(Lf3);

            // Row 0 is overwritten with a point on radius rf/2, turned by sppn·sm/(rf/2 + sppn·sm)
            // from the flank angle.
            Bs[0, 0] = rf / 2 * Math.Sin(Lf3 - (sppn * sm / (rf / 2 + sppn * sm)));
            Bs[0, 1] = rf / 2 * Math.Cos(Lf3 - (sppn * sm / (rf / 2 + sppn * sm)));
            // A negative x is clamped to a tiny positive value so the root point stays on the +x
            // side.
            if (Bs[0, 0] < 0) Bs[0, 0] = 0.00001;

            // This lead value is π·r divided by the tangent of sbb2; JKXGear receives it in
            // Pts[100, 1].
            ppx1 = Math.PI * r / Math.Tan(sbb2);


            // The major revision is the text before the first '.' of the host's revision string;
            // from 17 upward, low tooth counts drop the first PtsSkip generated points, so the
            // profile starts further from the root.
            if (!(Convert.ToInt16(swRevision.Remove(swRevision.IndexOf('.'))) < 17))
            {
                short PtsSkip = 6;
                // The skip falls as the tooth count rises: for example, 22 teeth gives PtsSkip 4,
                // and 40 or more gives 0.
                if (sZ2 >= 15) { PtsSkip = 5; }
                if (sZ2 >= 20) { PtsSkip = 4; }
                if (sZ2 >= 25) { PtsSkip = 3; }
                if (sZ2 >= 30) { PtsSkip = 2; }
                if (sZ2 >= 35) { PtsSkip = 1; }
                if (sZ2 >= 40) { PtsSkip = 0; }
                if (PtsSkip > 0)
                {
                    // Shrinks the point count by the same amount as the shift so Bs[100,0] still
                    // names the last valid index; for example 12 teeth gives PtsSkip 6, so 30
                    // generated points become 24.
                    ssre -= PtsSkip;
                    double[,] Nw = new double[101, 2];
                    // Slot 0 holds the root point set after the involute loop and is kept; only
                    // slots from 1 onward are shifted down by PtsSkip.
                    Nw[0, 0] = Bs[0, 0];
                    Nw[0, 1] = Bs[0, 1];
                    int i = 1;
                    // Stops at 101 - PtsSkip so that i + PtsSkip never reads past index 100 of the
                    // source array.
                    while (i < 101 - PtsSkip)
                    {
                        Nw[i, 0] = Bs[i + PtsSkip, 0];
                        Nw[i, 1] = Bs[i + PtsSkip, 1];
                        i++;
                    }
                    Bs = Nw;
                }
            }
            Bs[100, 0] = ssre;
            Bs[100, 1] = ppx1;
            // If the root point lies at or beyond the first flank point in x, it is pulled back to
            // 0.8 of that x; for example, 2.0 becomes 1.6.
            if (Bs[0, 0] >= Bs[1, 0])
            {
                Bs[0, 0] = Bs[1, 0] * 0.8;
            }

            return Bs;
        }

        /// <summary>
        /// This is the involute function tan(a) − a, in radians. For example, 0.3491 rad (20°)
        /// gives about 0.3640 − 0.3491 = 0.0149.
        /// </summary>
        internal double Inv(double a)
        {
            return System.Math.Tan(a) - a;
        }

        #endregion
        /// <summary>
        /// This builds the same point layout for the worm, using sd1, sda1, sdb1, sdf1, sZ1 and
        /// srr. Here rq is the diameter the curve is generated from, and row 0 stays the first
        /// generated point.
        /// </summary>
        internal double[,] GetPoints1(bool gagb)
        {
            double ppx1 = 0;
            double[,] Bs = new double[101, 2];
            double Lf1, Lf2, Lf3;
            
            double k1 = sd1;
            double rq, ra;
            ra = sda1;
            rq = sdb1;
            double hq, hk1, rf;
            hq = sha1;
            hk1 = shf1;
            rf = sdf1;
            // This is the same construction as GetPoints, with the half-pitch arc π·sm/2 taken
            // over the worm diameter k1.
            Lf3 = (Math.PI * sm / 4 * 2 / k1) - Inv(sat);// 前参数求出齿形角对应的斜齿轮坐标系X'轴与渐开线起始与K点连线之角度（设为B角〉因啮合线为一斜线
            Lf3 = -Lf3;
            // 基圆半径与齿形半径大小关系求出进行刀齿线的循环次数
            if (rq > ra)
            {
                Lf2 = 0;
            }
            else
            {
                Lf2 = Math.Acos(rq / 2 / (ra / 2));
            }
            short ssre = 0;
            // ssre starts at 0 here, and the loop stops once y exceeds rf/2 or the count passes
            // 95.
            for (Lf1 = Lf2; Lf1 <= 2; Lf1 = Lf1 + 0.02)
            {
                double Gt1 = rq / 2 * Math.Sin(Lf3) * (Math.Sin(Lf1) - Lf1 * Math.Cos(Lf1)) + rq / 2 * Math.Cos(Lf3) * (Math.Cos(Lf1) + Lf1 * Math.Sin(Lf1));
                ssre++;

                if (Gt1 > rf / 2 || ssre > 95)
                {
                    break;
                }
            }

            Lf1 = Lf2;
            for (long i = 0; !(i > ssre); i++)
            {

                Bs[i, 0] = rq / 2 * Math.Cos(Lf3) * (Math.Sin(Lf1) - Lf1 * Math.Cos(Lf1)) - rq / 2 * Math.Sin(Lf3) * (Math.Cos(Lf1) + Lf1 * Math.Sin(Lf1));
                Bs[i, 1] = rq / 2 * Math.Sin(Lf3) * (Math.Sin(Lf1) - Lf1 * Math.Cos(Lf1)) + rq / 2 * Math.Cos(Lf3) * (Math.Cos(Lf1) + Lf1 * Math.Sin(Lf1));
                Lf1 = Lf1 + 0.02;
            }

            Lf3 = Math.Abs(Lf3);
            // The lead value uses the worm diameter and the angle srr.
            ppx1 = Math.PI * k1 / Math.Tan(srr);
            string swRevision = AllData.iSwApp.RevisionNumber();
            // As in GetPoints, the major revision is read from the host, and early points are
            // skipped for low worm tooth counts.
            if (!(System.Convert.ToInt16(swRevision.Remove(swRevision.IndexOf('.'))) < 17))
            {
                short PtsSkip = 6;
                if (sZ1 >= 15) { PtsSkip = 5; }
                if (sZ1 >= 20) { PtsSkip = 4; }
                if (sZ1 >= 25) { PtsSkip = 3; }
                if (sZ1 >= 30) { PtsSkip = 2; }
                if (sZ1 >= 35) { PtsSkip = 1; }
                if (sZ1 >= 40) { PtsSkip = 0; }
                if (PtsSkip > 0)
                {
                    ssre -= PtsSkip;
                    double[,] Nw = new double[101, 2];
                    Nw[0, 0] = Bs[0, 0];
                    Nw[0, 1] = Bs[0, 1];
                    int i = 1;
                    while (i < 101 - PtsSkip)
                    {
                        Nw[i, 0] = Bs[i + PtsSkip, 0];
                        Nw[i, 1] = Bs[i + PtsSkip, 1];
                        i++;
                    }
                    Bs = Nw;
                }
            }
            Bs[100, 0] = ssre;
            Bs[100, 1] = ppx1;
            // The same 0.8 pull-back as in GetPoints is applied to the root x.
            if (Bs[0, 0] >= Bs[1, 0])
            {
                Bs[0, 0] = Bs[1, 0] * 0.8;
            }

            return Bs;
        }

        #region 添加事件操作
        //修改计算
        private void chkDIY_CheckedChanged(object sender, EventArgs e)
        {
            // Enabling custom mode asks for confirmation first. Cancelling sets Checked back to
            // false, which raises this handler again and takes the reset branch.
            if (this.chkDIY.Checked)
            {
                DialogResult dr = MessageBox.Show("自定义参数可能导致无法正常生成模型，是否开启自定义模式？", "提示",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    // In custom mode cmbd1, numZ2 and cmbA accept typed text, while numZ1 and cmbM
                    // stay pick-only.
                    this.cmbd1.DropDownStyle = ComboBoxStyle.Simple;
                    this.numZ1.DropDownStyle = ComboBoxStyle.DropDownList;
                    this.numZ2.DropDownStyle = ComboBoxStyle.DropDown;
                    this.cmbA.DropDownStyle = ComboBoxStyle.DropDown;
                    this.cmbM.DropDownStyle = ComboBoxStyle.DropDownList;
                }
                else
                    this.chkDIY.Checked = false;
            }
            else
            {
                // Leaving custom mode returns all five boxes to pick-only lists.
                this.cmbd1.DropDownStyle = ComboBoxStyle.DropDownList;
                this.numZ1.DropDownStyle = ComboBoxStyle.DropDownList;
                this.numZ2.DropDownStyle = ComboBoxStyle.DropDownList;
                this.cmbA.DropDownStyle = ComboBoxStyle.DropDownList;
                this.cmbM.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }

        private void cmbM_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.cmbM.MaxLength = 10;
            int code = e.KeyChar;
            // Only the ASCII codes for digits 0–9, backspace (8) and '.' (46) pass. Any other key
            // is marked handled and never reaches the box.
            bool restrictStatus = (((code >= 48) & (code <= 57)) | (code == 8)) || (code == 46);
            if (!restrictStatus)
            {
                e.Handled = true;
            }
        }

        //获取帮助，演示视频
        private void btnHelp_Click(object sender, EventArgs e)
        {
            string url = "http://video.example/#/videoDetail/434/3";
            try
            {
                // Opens the help address with the system's default handler. The using block
                // disposes any returned process handle, and any failure is shown in a message box.
                using (System.Diagnostics.Process.Start(url)) { }
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误：" + ex.Message);
            }

        }

        #endregion 添加事件操作
    }

}
