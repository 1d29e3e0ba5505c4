// Replacement of the screen-capture form _SCREEN_CAPTURE.FrmCapture: a full-screen form over a
// capture of the screen; dragging with the left button selects a region, releasing it puts the
// region's bitmap on the clipboard and closes with DialogResult.OK; Escape cancels.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _SCREEN_CAPTURE
{
    public class FrmCapture : Form
    {
        private readonly Bitmap screen;
        private Point start;
        private Rectangle region;
        private bool dragging;

        /// <summary>
        /// Width in pixels of the line drawn around the selected region.
        /// </summary>
        public int CutImgLine { get; set; }

        public FrmCapture()
        {
            var bounds = Screen.PrimaryScreen.Bounds;
            screen = new Bitmap(bounds.Width, bounds.Height);
            using (var g = Graphics.FromImage(screen))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = bounds;
            ShowInTaskbar = false;
            KeyPreview = true;
            DoubleBuffered = true;
            Cursor = Cursors.Cross;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            dragging = true;
            start = e.Location;
            region = Rectangle.Empty;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging) return;
            region = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragging) return;
            OnMouseMove(e);
            dragging = false;
            if (region.Width <= 0 || region.Height <= 0) return;
            var bmp = screen.Clone(region, screen.PixelFormat);
            Clipboard.SetDataObject(new DataObject(bmp), true);
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode != Keys.Escape) return;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(screen, 0, 0);
            if (region.Width > 0 && region.Height > 0)
            {
                using (var pen = new Pen(Color.DeepSkyBlue, Math.Max(1, CutImgLine)))
                {
                    e.Graphics.DrawRectangle(pen, region);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            screen.Dispose();
        }
    }
}
