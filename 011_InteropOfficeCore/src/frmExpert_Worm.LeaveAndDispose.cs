/*
 * Checks values typed into two inputs as focus leaves them, and frees the form's components on
 * disposal; a rejected value brings a message, a reset and refocus.
 */
#pragma warning disable 1591

namespace Interop.Office.Core
{
	partial class frmExpert_Worm
	{

		#region Event Handlers

		private void txtX2_Leave(object sender, System.EventArgs e)
		{
            try
            {
                // Empty input becomes "0"; otherwise both bounds are inclusive, so -1 and 1 pass
                // while 1.5 resets to "0".
                if (txtX2.Text == "")
                {
                    txtX2.Text = "0";
                }
                else
                {
                    if (System.Convert.ToDouble(txtX2.Text) > 1 || System.Convert.ToDouble(txtX2.Text) < -1)
                    {
                        System.Windows.Forms.MessageBox.Show("输入的变位系数必须在-1~1之间");
                        txtX2.Text = "0";
                        txtX2.Focus();
                    }
                }

            }
            catch (System.Exception)
            {
                // Non-numeric text makes the conversion throw and lands here, keeping the text but
                // refocusing.
                System.Windows.Forms.MessageBox.Show("请输入数字!");
                txtX2.Focus();
            }

		}

		private void cmbd1_Leave(object sender, System.EventArgs e)
		{
			if(cmbd1.Text != "")
			{

				// Rejects a diameter under seven times the module, e.g. 30 with module 5 gives 6.
				if(System.Convert.ToDouble(cmbd1.Text)/System.Convert.ToDouble(cmbM.Text) < 7)
				{
					System.Windows.Forms.MessageBox.Show("输入的分度圆直径与模数不匹配，请您重新输入");
					// The default comes from the module, e.g. module 5 gives 5 / 2.5 * 22.4 =
					// 44.8.
					cmbd1.Text = System.Math.Round(System.Convert.ToDouble(cmbM.Text) / 2.5 * 22.4, 1).ToString();
					cmbd1.Focus();
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("输入的分度圆直径与模数不匹配，请您重新输入");
				cmbd1.Text = System.Math.Round(System.Convert.ToDouble(cmbM.Text) / 2.5 * 22.4, 1).ToString();
				cmbd1.Focus();
			}
		}

		private void numZ1_Leave(object sender, System.EventArgs e)
		{}

		#endregion
		#region 基类方法
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion
	}
}
#pragma warning restore 1591
