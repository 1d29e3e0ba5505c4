using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Interop.Office.Core
{
    internal partial class frmExpert_Worm : Form
    {
        /// <summary>Standard modules, first and second series (as listed in cmbM); not shown.</summary>
        private ComboBox cmbSort1 = new ComboBox { Items = { "1", "1.25", "1.6", "2", "2.5", "3.15", "4", "5", "6.3", "8", "10", "12.5", "16", "20", "25" } };
        private ComboBox cmbSort2 = new ComboBox { Items = { "1.5", "3", "3.5", "4.5", "5.5", "6", "7", "12", "14" } };

        /// <summary>
        /// An image read through System.IO, whose path mapping (MONO_IOMAP) takes the "\"
        /// paths; GDI+ would get the path unmapped.
        /// </summary>
        private static Image FromFile(string path)
        {
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
        }
    }
}
