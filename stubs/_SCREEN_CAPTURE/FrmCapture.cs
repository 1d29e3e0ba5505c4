// Replacement of the screen-capture form _SCREEN_CAPTURE.FrmCapture: only the members 004's
// Utility.CaptureImage and 007's JsMelretra use.
using System.Windows.Forms;

namespace _SCREEN_CAPTURE
{
    public class FrmCapture : Form
    {
        public int CutImgLine { get; set; }
    }
}
