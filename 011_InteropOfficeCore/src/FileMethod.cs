using System.IO;
using System.Text;

namespace Interop.Office.Core
{
    /// <summary>File helpers of the forms.</summary>
    internal class FileMethod
    {
        /// <summary>Creates or overwrites the file with the text.</summary>
        internal void WriteTextFileCreate(string path, string text, Encoding encoding)
        {
            File.WriteAllText(path, text, encoding);
        }
    }
}
