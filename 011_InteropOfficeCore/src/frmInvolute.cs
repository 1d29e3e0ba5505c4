/*
 * Shows an angle input and its involute on a GearPage and recomputes the result on every edit,
 * rounded to six places. Text that does not parse clears the result instead of raising an error.
 */
using System;
using System.Windows.Forms;

namespace Interop.Office.Core
{
    /// <summary>Involute function (函数): inv α = tan α − α for an angle in degrees.</summary>
    internal class frmInvolute : Form
    {
        private readonly TextBox txtAlpha, txtInv;

        internal frmInvolute()
        {
            GearPage page = new GearPage();
            Text = "渐开线函数";
            txtAlpha = page.Add("压力角 α (°)", "20");
            txtInv = page.Add("inv α", null);
            // Taken after both Add calls, so the window fits the panel height that Add grew.
            ClientSize = page.Panel.Size;
            Controls.Add(page.Panel);
            txtAlpha.TextChanged += txtAlpha_TextChanged;
            // Run once by hand so that the default 20° already shows 0.014904 (tan 0.349066 −
            // 0.349066).
            txtAlpha_TextChanged(null, null);
        }

        private void txtAlpha_TextChanged(object sender, EventArgs e)
        {
            double a;
            if (double.TryParse(txtAlpha.Text, out a))
            {
                a = a * Math.PI / 180;
                txtInv.Text = Math.Round(Math.Tan(a) - a, 6).ToString();
            }
            else
            {
                // Empty or partly typed input such as "-" lands here.
                txtInv.Text = "";
            }
        }
    }
}
