using System.Drawing;
using System.Windows.Forms;

namespace Uninstaller.BaseForm
{
    /// <summary>
    /// The wizard's modal message box. QA asks with OK/Cancel; OK means yes.
    /// </summary>
    public class DialogForm : Form
    {
        public DialogForm(string title, string message)
        {
            this.Text = title;
            this.ClientSize = new Size(340, 140);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.BackColor = Color.White;
            this.Controls.Add(new Label { Text = message, ForeColor = Color.Gray, Location = new Point(20, 20), Size = new Size(300, 60) });
            this.Controls.Add(NewButton("btnOK", "确 定", Color.FromArgb(42, 183, 242), Color.White, 164, DialogResult.OK));
            this.Controls.Add(NewButton("btnCancel", "取 消", Color.White, Color.Gray, 250, DialogResult.Cancel));
        }

        public static DialogResult ShowDialog(IWin32Window owner, MsgState state, string title, string message)
        {
            using (DialogForm form = new DialogForm(title, message))
            {
                return form.ShowDialog(owner);
            }
        }

        private ButtonEx NewButton(string name, string content, Color back, Color fore, int x, DialogResult result)
        {
            ButtonEx button = new ButtonEx
            {
                Name = name,
                Content = content,
                BackColor = Color.Transparent,
                BackgroundColor = back,
                BorderColor = back == Color.White ? Color.Gray : back,
                BorderWidth = 1,
                ForeColor = fore,
                OverBackgroundColor = Color.LightGray,
                OverFontColor = Color.Gray,
                PressBackgroundColor = Color.White,
                PressFontColor = Color.Gray,
                Radius = 1,
                Location = new Point(x, 100),
                Size = new Size(71, 22)
            };
            button.Click += (s, e) => this.DialogResult = result;
            return button;
        }
    }
}
