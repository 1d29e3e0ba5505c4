/*
 * Shows the worm-pair results held in the form's fields in its text boxes, and builds SolidWorks
 * part models of the worm and the worm wheel from part templates. The three update methods only
 * copy values into controls. Angle fields are held in radians and shown in degrees. Each builder
 * opens a template and overwrites its named sketch dimensions with the computed sizes, converted
 * from millimetres to metres. It then cuts the tooth form by sweeping a profile along a helix,
 * patterns the cut around the datum axis and writes custom properties. A builder returns false as
 * soon as it cannot get a document, a sketch, the helix or a cut it needs.
 */
namespace Interop.Office.Core
{
    using SolidWorks.Interop.sldworks;
    using System;
    using System.Windows.Forms;

    internal partial class frmExpert_Worm : Form
    {
        /// <summary>
        /// Fills the geometry result boxes from the computed fields, mostly rounded to 2–4
        /// decimals. The diameter boxes show either the wheel's set or the worm's set.
        /// </summary>
        private void Updata2(bool isGear1)
        {
            this.txtSc.Text = Convert.ToString(Math.Round(this.ssx, 4));
            this.txtHcn.Text = Convert.ToString(Math.Round(this.shn1h, 4));
            this.txtDm.Text = Convert.ToString(Math.Round(this.sdmm, 0));
            this.txtMd.Text = Convert.ToString(Math.Round(this.smmd1, 4));
            // The box shows two values joined by "//". For example, swm2 = 12.3456 and sk2 = 4.6
            // display as "12.346//5".
            this.txtSw.Text = Convert.ToString(Math.Round(this.swm2, 3)) + "//" + Convert.ToString(Math.Round(this.sk2, 0));
            this.txtAg.Text = Convert.ToString(Math.Round(this.sabiaozhun, 3));
            // A Popup flat style on the gear-2 button marks it as the active choice. The five
            // diameter boxes then take the sd*2 fields; in any other style they take the sd*1
            // fields.
            if (this.btnGear2.FlatStyle == FlatStyle.Popup)
            {
                this.txtDf.Text = Convert.ToString(Math.Round(this.sdf2, 2));
                this.txtDa.Text = Convert.ToString(Math.Round(this.sda2, 2));
                this.txtDw.Text = Convert.ToString(Math.Round(this.sd2pr, 2));
                this.txtDb.Text = Convert.ToString(Math.Round(this.sdb2, 2));
                this.txtDn.Text = Convert.ToString(Math.Round(this.sd2, 2));
            }
            else
            {
                this.txtDa.Text = Convert.ToString(Math.Round(this.sda1, 2));
                this.txtDf.Text = Convert.ToString(Math.Round(this.sdf1, 2));
                this.txtDw.Text = Convert.ToString(Math.Round(this.sd1pr, 2));
                this.txtDb.Text = Convert.ToString(Math.Round(this.sdb1, 2));
                this.txtDn.Text = Convert.ToString(Math.Round(this.sd1, 2));
            }
            // srrb is held in radians, so multiplying by 180/π converts it for display: 0.0997 rad
            // shows as 5.71.
            this.txtAt.Text = Convert.ToString(Math.Round((this.srrb * 180.0) / Math.PI, 2));
            this.txtPt.Text = Convert.ToString(Math.Round(this.spbn, 3));
            this.txtBb.Text = Convert.ToString(Math.Round(this.spz1, 3));
            this.txtP.Text = Convert.ToString(Math.Round(this.spx, 3));
            this.txtS.Text = Convert.ToString(Math.Round(this.srg2, 3));
            this.txtMt.Text = Convert.ToString(Math.Round(this.sda2max, 3));
            this.textBox2.Text = Convert.ToString(Math.Round(this.srf2, 3));
            this.txtPtb.Text = Convert.ToString(Math.Round(this.sdm2, 3));
        }

        /// <summary>
        /// Writes the basic input parameters back into their controls. Any exception from a
        /// conversion or assignment is caught and shown in an alert instead of propagating.
        /// </summary>
        private void updata1()
        {
            try
            {
                this.txta.Text = Convert.ToString(Math.Round(this.sa, 3));
                this.txtB1.Text = this.sb1.ToString();
                this.txtB2.Text = this.sb2.ToString();
                this.txti.Text = Convert.ToString(Math.Round(this.si, 2));
                this.numZ1.Text = this.sZ1.ToString();
                this.numZ2.Text = this.sZ2.ToString();
                this.cmbM.Text = this.sm.ToString();
                this.txtea1.Text = Convert.ToString(Math.Round(this.seeaa, 2));
                // srr and, below, sth are stored in radians and are converted to degrees here.
                // JKXWorm later copies this box's text into the worm's lead-angle property.
                this.txtGama.Text = Convert.ToString(Math.Round((this.srr * 180.0) / Math.PI, 2));
                this.cmbHa.Text = this.shan.ToString();
                this.txtb2_Angle.Text = Convert.ToString(Math.Round((this.sth * 180.0) / Math.PI, 2));
                this.txtX2.Text = this.sx2n.ToString();
            }
            catch (Exception ee)
            {
                StringOperate.Alert(ee.Message);
            }
        }

        /// <summary>
        /// Copies the power, speed, efficiency, torque, force and velocity results into their
        /// boxes, each rounded to three decimals.
        /// </summary>
        private void updata4()
        {
            this.txtP1.Text = Convert.ToString(Math.Round(this.sP1, 3));
            this.txtP2.Text = Convert.ToString(Math.Round(this.sP2, 3));
            this.txtN1.Text = Convert.ToString(Math.Round(this.sN1, 3));
            this.txtN2.Text = Convert.ToString(Math.Round(this.sN2, 3));
            this.txtE.Text = Convert.ToString(Math.Round(this.sxiaolv, 3));
            this.txtMk1.Text = Convert.ToString(Math.Round(this.sT1, 3));
            this.txtMk2.Text = Convert.ToString(Math.Round(this.sT2, 3));
            this.txtFt.Text = Convert.ToString(Math.Round(this.sFt1, 3));
            this.txtFa.Text = Convert.ToString(Math.Round(this.sFx1, 3));
            this.txtFr.Text = Convert.ToString(Math.Round(this.sFr1, 3));
            this.txtFn.Text = Convert.ToString(Math.Round(this.sFn, 3));
            this.txtV.Text = Convert.ToString(Math.Round(this.sv1, 3));
            this.textBox1.Text = Convert.ToString(Math.Round(this.sv1pr, 3));
        }

        /// <summary>
        /// Builds the worm part. The pitch diameter and start count are parsed from the controls,
        /// so non-numeric text throws here before any document is created.
        /// </summary>
        private bool JKXWorm()
        {
            ModelDoc2 newDoc;
            double pitchDia = Convert.ToDouble(this.cmbd1.Text);
            double tipDia = this.sda1;
            double rootDia = this.sdf1;
            double starts = Convert.ToDouble(this.numZ1.Text);
            double spz1 = this.spz1;
            double width = this.sb1;
            // Opens a new document from the Worm.prtdot template under the start-up folder. A null
            // result stops the build.
            newDoc = (ModelDoc2) AllData.NewDoc(false, false, AllData.StartUpPath + @"\gear\Worm.prtdot");
            if (newDoc == null)
            {
                return false;
            }
            // Activates the new document by its title. The activated object is used from here on,
            // and a null result stops the build.
            newDoc = (ModelDoc2) AllData.iSwApp.ActivateDoc(newDoc.GetTitle());
            if (newDoc == null)
            {
                return false;
            }
            newDoc.SetTitle2("蜗杆" + starts.ToString() + "×" + this.cmbM.Text);
            Dimension dimension = (Dimension) newDoc.Parameter("da1@草图1");
            // The template's dimensions are in metres and the fields are in millimetres. Tip and
            // root values are diameters, so dividing by 2000 gives a radius: a tip diameter of 48
            // mm becomes 0.024 m.
            dimension.SetSystemValue2(tipDia / 2000.0, 1);
            dimension = (Dimension) newDoc.Parameter("B1@草图1");
            dimension.SetSystemValue2(this.sb1 / 1000.0, 1);
            dimension = (Dimension) newDoc.Parameter("d1@草图2");
            dimension.SetSystemValue2(pitchDia / 1000.0, 1);
            dimension = (Dimension) newDoc.Parameter("df1@草图3");
            dimension.SetSystemValue2(rootDia / 1000.0, 1);
            dimension = (Dimension) newDoc.Parameter("d1@草图3");
            dimension.SetSystemValue2(pitchDia / 1000.0, 1);
            dimension = (Dimension) newDoc.Parameter("aa1@草图3");
            // ax is in degrees and is converted to radians for the angle dimension.
            dimension.SetSystemValue2((this.ax * Math.PI) / 180.0, 1);
            dimension = (Dimension) newDoc.Parameter("0.5px@草图3");
            // This is half of π times the module: sm = 4 gives 6.283 mm, stored as 0.006283 m.
            dimension.SetSystemValue2(((Math.PI * this.sm) / 2.0) / 1000.0, 1);
            dimension = (Dimension) newDoc.Parameter("ppn@草图3");
            dimension.SetSystemValue2((this.sppn * this.sm) / 1000.0, 1);
            newDoc.ClearSelection();
            newDoc.Extension.SelectByID2("草图2", "SKETCH", 0.0, 0.0, 0.0, false, 0, null, 0);
            if (this.cmbDir.Text == "右旋")
            {
                // The helix has pitch spz1 and twice width/spz1 turns, so it covers twice the worm
                // width. For example, width 60 and pitch 12.566 give 9.55 turns over 120 mm. Its
                // start angle is π/2. The second argument sets the winding to counter-clockwise
                // when 右旋 is chosen and to clockwise otherwise.
                newDoc.InsertHelix(false, false, false, true, 0, 0.0, spz1 / 1000.0, (width / spz1) * 2.0, 0.0, 1.5707963267948966);
            }
            else
            {
                newDoc.InsertHelix(false, true, false, true, 0, 0.0, spz1 / 1000.0, (width / spz1) * 2.0, 0.0, 1.5707963267948966);
            }
            SelectionMgr selectionManager = (SelectionMgr) newDoc.SelectionManager;
            // The helix is expected to stay selected after InsertHelix. If it is not, the user is
            // asked to pick it, and the selection is read again after the prompt; with none
            // picked the build stops.
            Feature helix = (Feature) selectionManager.GetSelectedObject5(1);
            if (helix == null)
            {
                StringOperate.Alert("请手工选中当前创建的螺旋线/涡状线，然后单击【确定】按钮！");
                helix = (Feature) selectionManager.GetSelectedObject5(1);
                if (helix == null)
                {
                    return false;
                }
            }
            // The front plane is selected, faced and zoomed to the tip circle so that the later
            // name-based selections act on a known view.
            newDoc.ClearSelection();
            newDoc.Extension.SelectByID2("前视基准面", "PLANE", 0.0, 0.0, 0.0, false, 0, null, 0);
            newDoc.ShowNamedView2(StringOperate.CEN("*正视于"), 0);
            newDoc.ViewZoomTo2(-tipDia / 2000.0, -tipDia / 2000.0, 0.0, tipDia / 2000.0, tipDia / 2000.0, 0.0);
            newDoc.ClearSelection2(true);
            // The profile sketch 草图3 is selected with mark 1 and the helix with mark 4, which is
            // how the swept cut tells the profile from the path. The second selection is appended,
            // so the order matters.
            newDoc.Extension.SelectByID2("草图3", "SKETCH", 0.0, 0.0, 0.0, false, 1, null, 0);
            newDoc.Extension.SelectByID2(helix.Name, "REFERENCECURVES", 0.0, 0.0, 0.0, true, 4, null, 0);
            Feature feature = newDoc.FeatureManager.InsertCutSwept3(false, true, 0, false, false, 0, 0, false, 0.0, 0.0, 0, 0, true, true, 0.0, true);
            newDoc.ClearSelection();
            // If the cut fails, the user is asked to make it by hand and select it, and the
            // selection is read back. A null result only matters for multi-start worms, which need
            // a feature to pattern.
            if (feature == null)
            {
                StringOperate.Alert("切除扫描齿形没有成功，请手工操作切除扫描，并选中此特征，然后单击【确定】按钮！");
                feature = (Feature) selectionManager.GetSelectedObject5(1);
            }
            // A single-start worm needs no pattern. Otherwise the cut is copied once per start at
            // 2π/starts spacing, so 2 starts are 180° apart; with no cut to copy the build stops.
            if (starts > 1.0)
            {
                if (feature == null)
                {
                    return false;
                }
                newDoc.Extension.SelectByID2(feature.Name, "BODYFEATURE", 0.0, 0.0, 0.0, false, 4, null, 0);
                newDoc.Extension.SelectByID2("基准轴1", "AXIS", 0.0, 0.0, 0.0, true, 1, null, 0);
                newDoc.FeatureManager.FeatureCircularPattern2(
                    (int) starts, 6.2831853071795862 / starts, false, "NULL", false);
            }
            // Sketches 草图4 and 草图5 are each extruded by half the worm width, sb1/2000 in metres.
            // The third argument flips direction between the two, so together they span the full
            // width on both sides of the sketch plane.
            newDoc.Extension.SelectByID2("草图4", "SKETCH", 0.0, 0.0, 0.0, false, 1, null, 0);
            newDoc.EditSketch();
            newDoc.FeatureManager.FeatureExtrusion(
                true, false, true, 0, 0, this.sb1 / 2000.0, 0.01, false, false, false, false,
                0.01745329251994, 0.01745329251994, false, false, false, false, true, true, true);
            newDoc.Extension.SelectByID2("草图5", "SKETCH", 0.0, 0.0, 0.0, false, 1, null, 0);
            newDoc.EditSketch();
            newDoc.FeatureManager.FeatureExtrusion(
                true, false, false, 0, 0, this.sb1 / 2000.0, 0.01, false, false, false, false,
                0.01745329251994, 0.01745329251994, false, false, false, false, true, true, true);
            // Switches to the isometric view, fits the model and turns on preference toggle 198.
            newDoc.ShowNamedView2(StringOperate.CEN("*等轴测"), 7);
            newDoc.ViewZoomtofit2();
            newDoc.SetUserPreferenceToggle(198, true);
            SolidWorksMethod method = new SolidWorksMethod();
            // Writes the start count, module, pressure angle and lead angle as custom properties
            // of the model. The lead angle is taken as the displayed degrees text.
            method.SetAtrByModel("齿数", starts.ToString(), newDoc);
            method.SetAtrByModel("模数", this.sm.ToString(), newDoc);
            method.SetAtrByModel("压力角", this.cmbA.Text, newDoc);
            method.SetAtrByModel("导程角", this.txtGama.Text, newDoc);
            // The circular pattern exists only when starts > 1. Its count dimension is renamed "Z"
            // when found and left alone when it is absent.
            Dimension patternCount = (Dimension) newDoc.Parameter("D1@阵列(圆周)1");
            if (patternCount != null)
            {
                patternCount.Name = "Z";
            }
            return true;
        }

        /// <summary>
        /// Builds the worm wheel part. GetPoints(true) returns the tooth-flank points in
        /// millimetres, and row 100, column 0 holds the index of the last point used.
        /// </summary>
        private bool JKXGear0()
        {
            double[,] points = this.GetPoints(true);
            short last = Convert.ToInt16(points[100, 0]);
            // Point 0's x is kept at least half of point 1's x. For example, with point 1 at x = 4
            // and point 0 at x = 1.5, point 0 moves to x = 2.
            if (points[0, 0] < (points[1, 0] / 2.0))
            {
                points[0, 0] = points[1, 0] / 2.0;
            }
            ModelDoc2 newDoc = (ModelDoc2) AllData.NewDoc(false, false, AllData.StartUpPath + @"\gear\WGear.prtdot");
            if (newDoc == null)
            {
                return false;
            }
            newDoc = (ModelDoc2) AllData.iSwApp.ActivateDoc(newDoc.GetTitle());
            if (newDoc == null)
            {
                return false;
            }
            // The title is built from the wheel's tooth count and the module text, then passed
            // through Big5Convert before it is set.
            newDoc.SetTitle2(StringOperate.Big5Convert("蜗轮" + this.sZ2.ToString() + "×" + this.cmbM.Text));
            Dimension dimension = (Dimension) newDoc.Parameter("m@草图1");
            dimension.SetSystemValue2(this.sm / 1000.0, 1);
            dimension = (Dimension) newDoc.Parameter("rf2@草图1");
            dimension.SetSystemValue2(this.srf2 / 1000.0, 1);
            dimension = (Dimension) newDoc.Parameter("a@草图1");
            dimension.SetSystemValue2(this.sa / 1000.0, 1);
            dimension = (Dimension) newDoc.Parameter("rg2@草图1");
            dimension.SetSystemValue2(this.srg2 / 1000.0, 1);
            dimension = (Dimension) newDoc.Parameter("d1@草图2");
            dimension.SetSystemValue2(this.sd1 / 1000.0, 1);
            dimension = (Dimension) newDoc.Parameter("B2@草图1");
            // Only the face-width dimension's return code is checked. A nonzero code shows a
            // message, but the build carries on.
            int swErr = dimension.SetSystemValue2(this.sb2 / 1000.0, 1);
            if (swErr != 0)
            {
                MessageBox.Show("设置尺寸有误：返回值为" + swErr.ToString());
            }
            ConstMethod method = new ConstMethod();
            // The keyway lookup uses a quarter of the tip diameter, so sda2 = 200 looks up 50. The
            // keyway dimensions are set only when both the width and the depth returned are
            // nonzero; otherwise the template's own values stay.
            float boreDia = (float) (this.sda2 / 4.0);
            float[] key = method.getKeyValue(boreDia);
            double keyWidth = key[0];
            double keyDepth = key[1];
            if (key[0] != 0f && key[1] != 0f)
            {
                dimension = (Dimension) newDoc.Parameter("键槽宽度@键槽草图");
                dimension.SetSystemValue2(keyWidth / 1000.0, 1);
                dimension = (Dimension) newDoc.Parameter("t1@键槽草图");
                dimension.SetSystemValue2(keyDepth / 1000.0, 1);
            }
            newDoc.ClearSelection();
            newDoc.Extension.SelectByID2("前视基准面", "PLANE", 0.0, 0.0, 0.0, false, 0, null, 0);
            // Opens a new sketch on the front plane to draw one tooth space.
            newDoc.InsertSketch2(true);
            newDoc.ShowNamedView2("*正视于", 0);
            newDoc.ViewZoomTo2(-this.sda2 / 2000.0, -this.sda2 / 2000.0, 0.0, this.sd2 / 2000.0, this.sd2 / 2000.0,
                               0.0);
            // A vertical construction line runs from the origin to half of sd2. It is the mirror
            // axis used below and is not part of the profile.
            SketchSegment sketchSegment =
                (SketchSegment) newDoc.CreateLine2(0.0, 0.0, 0.0, 0.0, this.sd2 / 2000.0, 0.0);
            sketchSegment.ConstructionGeometry = true;
            newDoc.ClearSelection();
            newDoc.ViewZoomTo2(points[1, 0] / 1000.0, points[1, 1] / 1000.0, 0.0, points[last, 0] / 1000.0, points[last, 1] / 1000.0, 0.0);
            int index = 0;
            // Points 0 through last are sent in order, inclusive. The first argument counts down
            // the points still to come and reaches 0 on the last one, which ends the spline.
            while (index <= last)
            {
                newDoc.SketchSpline(last - index, points[index, 0] / 1000.0, points[index, 1] / 1000.0, 0.0);
                index++;
            }
            // This arc runs from point 0 to its mirror at −x, closing the tooth space at the root.
            // A second arc through point last later closes it at the tip.
            newDoc.CreateArcVB(
                0.0, 0.0, 0.0, points[0, 0] / 1000.0, points[0, 1] / 1000.0, 0.0, (-points[0, 0] / 1000.0), (points[0, 1] / 1000.0), 0.0, 1);
            // Arc1, Spline1 and Line1 are the default names of the first arc, spline and line in
            // this sketch, so the selection depends on the drawing order above. Mirroring the arc
            // and spline about the line yields the opposite flank.
            newDoc.Extension.SelectByID2("Arc1", "SKETCHSEGMENT", 0.0, 0.0, 0.0, true, 0, null, 0);
            newDoc.Extension.SelectByID2("Spline1", "SKETCHSEGMENT", 0.0, 0.0, 0.0, true, 0, null, 0);
            newDoc.Extension.SelectByID2("Line1", "SKETCHSEGMENT", 0.0, 0.1380129818282, 0.0, true, 0, null, 0);
            newDoc.SketchMirror();
            newDoc.ClearSelection();
            newDoc.CreateArcVB(0.0, 0.0, 0.0, points[last, 0] / 1000.0, points[last, 1] / 1000.0, 0.0, (-points[last, 0] / 1000.0), points[last, 1] / 1000.0, 0.0, 1);
            // Closing the sketch is expected to leave it selected. If it is not, the user is asked
            // to pick it, and a null selection stops the build.
            newDoc.InsertSketch2(true);
            SelectionMgr selectionManager = (SelectionMgr) newDoc.SelectionManager;
            Feature sketch = (Feature) selectionManager.GetSelectedObject5(1);
            if (sketch == null)
            {
                StringOperate.Alert("请手工选中当前创建的草图，然后单击【确定】按钮！");
                sketch = (Feature) selectionManager.GetSelectedObject5(1);
                if (sketch == null)
                {
                    return false;
                }
            }
            newDoc.ClearSelection();
            newDoc.Extension.SelectByID2("草图2", "SKETCH", 0.0, 0.0, 0.0, false, 1, null, 0);
            if (this.cmbDir.Text == "右旋")
            {
                // The wheel's helix on 草图2 uses the worm pitch spz1, a height of half that pitch
                // and 0.75 revolutions. The first argument is set only when 右旋 is chosen.
                newDoc.InsertHelix(true, true, false, false, 0, (this.spz1 * 0.5) / 1000.0, spz1 / 1000.0, 0.75, 0.0, 0.0);
            }
            else
            {
                newDoc.InsertHelix(false, true, false, false, 0, (this.spz1 * 0.5) / 1000.0, spz1 / 1000.0, 0.75, 0.0, 0.0);
            }
            newDoc.ClearSelection();
            newDoc.Extension.SelectByID2(sketch.Name, "SKETCH", 0.0, 0.0, 0.0, false, 1, null, 0);
            // Here the helix is picked by its localized default name rather than from the
            // selection. The sweep profile is marked 1 and the path is marked 4.
            newDoc.Extension.SelectByID2(StringOperate.CEN("螺旋线/涡状线1"), "REFERENCECURVES", 0.0, 0.0, 0.0, true, 4, null, 0);
            Feature feature2 = newDoc.FeatureManager.InsertCutSwept3(false, true, 0, false, false, 0, 0, false, 0.0, 0.0, 0, 0, true, true, 0.0, true);
            newDoc.ClearSelection();
            // Unlike the worm, a failed cut that the user does not replace stops the build,
            // because the wheel always patterns it.
            if (feature2 == null)
            {
                StringOperate.Alert("切除扫描齿形没有成功，请手工操作切除扫描，并选中此特征，然后单击【确定】按钮！");
                feature2 = (Feature) selectionManager.GetSelectedObject5(1);
                if (feature2 == null)
                {
                    return false;
                }
            }
            newDoc.Extension.SelectByID2(feature2.Name, "BODYFEATURE", 0.0, 0.0, 0.0, false, 4, null, 0);
            newDoc.Extension.SelectByID2("基准轴1", "AXIS", 0.0, 0.0, 0.0, true, 1, null, 0);
            // Copies the cut sZ2 times at 2π/sZ2 radians apart, so 40 teeth are 9° apart. The
            // final true asks for a geometry pattern, whereas the worm passes false.
            newDoc.FeatureManager.FeatureCircularPattern2(
                (int) this.sZ2, 6.2831853071795862 / this.sZ2, false, "NULL", true);
            newDoc.ShowNamedView2(StringOperate.CEN("*等轴测"), 7);
            newDoc.ViewZoomtofit2();
            newDoc.SetUserPreferenceToggle(198, true);
            SolidWorksMethod method2 = new SolidWorksMethod();
            method2.SetAtrByModel("齿数", this.sZ2.ToString(), newDoc);
            method2.SetAtrByModel("模数", this.sm.ToString(), newDoc);
            method2.SetAtrByModel("压力角", this.cmbA.Text, newDoc);
            // The lead angle is written from srr as its raw string, while the worm writes the
            // degree text shown in its box.
            method2.SetAtrByModel("导程角", this.srr.ToString(), newDoc);
            Dimension patternCount = (Dimension) newDoc.Parameter("D1@阵列(圆周)1");
            if (patternCount != null)
            {
                patternCount.Name = "Z";
            }
            return true;
        }
    }
}
