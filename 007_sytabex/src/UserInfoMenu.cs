/*
 * Draws a menu item with a bold user name above a smaller gray second line, and it replaces the
 * default item drawing because OnPaint does not call the base. Setting either property repaints
 * the item. Hovering either text area shows that text as a tooltip with a hand cursor, and any
 * mouse press raises ItemClick before the base handling. The fixed text rectangles fit the
 * 60px-high, 170px-wide item that HeaderMenu creates.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace sytabex
{
    public class UserInfoMenu : ToolStripMenuItem
    {
        private string _UserName;
        private string _Resume;
        private Font UserNameFont = new Font(new FontFamily("微软雅黑"), 16, FontStyle.Bold, GraphicsUnit.Pixel, ((Byte)(134)));
        private Font ResumeFont = new Font(new FontFamily("宋体"), 12, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(134)));
        /// <summary>
        /// The name area spans y 9 to 29 and the second line y 35 to 49, so they never overlap and
        /// at most one hover branch applies for a given point.
        /// </summary>
        private Rectangle ResumeRect = new Rectangle { X = 12, Y = 35, Width = 146, Height = 14 };
        private Rectangle UserNameRect = new Rectangle { X = 12, Y = 9, Width = 150, Height = 20 };
        private System.ComponentModel.IContainer components = null;

        public UserInfoMenu()
        {
            InitializeComponent();
            this.AutoToolTip = true;
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
        }

        [Category("扩展属性")]
        [Description("用户名称")]
        public String UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
                this.Invalidate();
            }
        }

        [Category("扩展属性")]
        [Description("签名信息")]
        public string Resume
        {
            get
            {
                return _Resume;
            }
            set
            {
                // Null, empty or whitespace is replaced with fixed text, so once Resume has been
                // set, the paint check for it always passes.
                if (string.IsNullOrWhiteSpace(value))
                    _Resume = "无签名信息";
                else
                    _Resume = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            // Fills only the clip rectangle with white before the text is drawn, which clears what
            // was drawn there before.
            g.FillRectangle(Brushes.White, pe.ClipRectangle);

            if (!string.IsNullOrWhiteSpace(UserName))
            {
                // EllipsisCharacter cuts text that does not fit its rectangle and ends it with an
                // ellipsis, and the center alignment places it vertically within the rectangle.
                using (var brush = new SolidBrush(Color.FromArgb(0x25, 0x25, 0x25)))
                using (var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                    g.DrawString(UserName, UserNameFont, brush, UserNameRect, format);
            }
            if (!string.IsNullOrWhiteSpace(Resume))
            {
                using (var brush = new SolidBrush(Color.FromArgb(0xFF, 0x77, 0x77, 0x77)))
                using (var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                    g.DrawString(Resume, ResumeFont, brush, ResumeRect, format);
            }
        }

        protected override void OnMouseMove(MouseEventArgs mea)
        {
            if (ResumeRect.Contains(mea.Location))
            {
                ToolTipText = Resume;
                Cursor.Current = Cursors.Hand;
            }
            if (UserNameRect.Contains(mea.Location))
            {
                ToolTipText = UserName;
                Cursor.Current = Cursors.Hand;
            }
            base.OnMouseMove(mea);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Fires for any mouse button, before the base class handles the press; HeaderMenu uses
            // it to open the account details tab.
            ItemClick?.Invoke(this, e);
            base.OnMouseDown(e);
        }

        public event EventHandler<EventArgs> ItemClick;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
