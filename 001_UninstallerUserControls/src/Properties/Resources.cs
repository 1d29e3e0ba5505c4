using System.Drawing;

namespace Uninstaller.Properties
{
    /// <summary>
    /// Page backgrounds (600×320), embedded as plain images: _01/_02 choose (update/uninstall),
    /// _03 progress, _04 success, error.
    /// </summary>
    internal class Resources
    {
        internal static Image _01 { get { return Load("_01"); } }

        internal static Image _02 { get { return Load("_02"); } }

        internal static Image _03 { get { return Load("_03"); } }

        internal static Image _04 { get { return Load("_04"); } }

        internal static Image error { get { return Load("error"); } }

        private static Image Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Uninstaller.Properties." + name + ".png"));
        }
    }
}
