// Replacement of CCWin.Skin_DevExpress (a skinned form of an outside UI library that cannot be had
// here): a plain Form that draws its caption in a strip at the top of the client area, centred or
// at the left as TitleCenter says.
using System.Drawing;
using System.Windows.Forms;

namespace CCWin
{
    public class Skin_DevExpress : Form
    {
        /// <summary>
        /// Height of the caption strip drawn inside the client area.
        /// </summary>
        public const int CaptionHeight = 40;

        private bool titleCenter = true;

        public Skin_DevExpress()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public bool TitleCenter
        {
            get { return titleCenter; }
            set { titleCenter = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var strip = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            using (var back = new SolidBrush(Color.FromArgb(0, 0x7a, 0xcc)))
            {
                e.Graphics.FillRectangle(back, strip);
            }
            var text = strip;
            text.Inflate(-8, 0);
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis
                | (titleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, Text, Font, text, Color.White, flags);
        }
    }
}
