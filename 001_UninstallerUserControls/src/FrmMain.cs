using System.Drawing;
using System.Windows.Forms;
using Uninstaller.UserControls;

namespace Uninstaller
{
    /// <summary>
    /// Host window of the wizard; its only content is ucMain. Closing it ends the program.
    /// </summary>
    public class FrmMain : Form
    {
        public FrmMain()
        {
            this.ClientSize = new Size(600, 320);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Config.ProductName + " 卸载";
            this.Controls.Add(new ucMain());
        }
    }
}
