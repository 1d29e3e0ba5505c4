using System.Windows.Forms;

namespace Uninstaller
{
    /// <summary>
    /// Read-only multi-line text without a border.
    /// </summary>
    public class ViewText : TextBox
    {
        public ViewText()
        {
            Multiline = true;
            ReadOnly = true;
            BorderStyle = BorderStyle.None;
            ScrollBars = ScrollBars.Vertical;
        }
    }
}
