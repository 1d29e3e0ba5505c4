using System.Drawing;

namespace Galrarix.Plugin.SwPropWrite.Properties
{
    /// <summary>
    /// 资源: images embedded in the assembly (src/Properties/*.png)
    /// </summary>
    internal static class Resources
    {
        private static Bitmap _select;

        /// <summary>
        /// 菜单选中标记
        /// </summary>
        internal static Bitmap select
        {
            get
            {
                if (_select == null)
                    _select = new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Galrarix.Plugin.SwPropWrite.Properties.select.png"));
                return _select;
            }
        }
    }
}
