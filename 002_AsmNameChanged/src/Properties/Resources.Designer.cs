// Resource accessor for Properties/Resources.resx (written by hand; the images are blank
// placeholders).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace AsmNameChanged.Properties
{
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("AsmNameChanged.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>图纸 cell icon.</summary>
        internal static Bitmap dwg { get { return (Bitmap)ResourceManager.GetObject("dwg", Culture); } }

        /// <summary>Tree image 0: assembly.</summary>
        internal static Bitmap assem { get { return (Bitmap)ResourceManager.GetObject("assem", Culture); } }

        /// <summary>Tree image 1: part.</summary>
        internal static Bitmap part { get { return (Bitmap)ResourceManager.GetObject("part", Culture); } }

        /// <summary>Icon of the help button.</summary>
        internal static Bitmap help { get { return (Bitmap)ResourceManager.GetObject("help", Culture); } }
    }
}
