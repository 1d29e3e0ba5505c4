using System.Windows.Forms;
using Uninstaller.UserControls;

namespace Uninstaller
{
    /// <summary>
    /// Host window of the wizard; its only content is ucMain (600×320 as designed). Closing it
    /// ends the program.
    /// </summary>
    public class FrmMain : Form
    {
        public FrmMain()
        {
            ucMain main = new ucMain();
            // Where the system font differs from the design's, the pages scale their controls
            // and ucMain, but ucMain then sets the pages back to 600×320: let them fill it.
            foreach (Control page in main.Controls) page.Dock = DockStyle.Fill;
            this.ClientSize = main.Size;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Config.ProductName + " 卸载";
            this.Controls.Add(main);
        }
    }
}
