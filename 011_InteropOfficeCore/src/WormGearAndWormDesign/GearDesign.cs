/*
 * Exposes the gear-design window as a plug-in. The descriptive properties return fixed strings and
 * the gear1 resource, and Load and UnLoad do nothing. Run opens a new frmGear modally.
 */
using System.Drawing;

using Galrarix.Plugin;

namespace WormGearAndWormDesign
{
    /// <summary>Starts the gear-design window frmGear (cylindrical, bevel and worm pages).</summary>
    public class GearDesign : IPlugin
    {
        #region IPlugin 成员

        public string Description
        {
            get { return "齿轮设计：圆柱齿轮、圆锥齿轮与蜗轮蜗杆的设计计算。"; }
        }

        public string GUID
        {
            get { return "0215"; }
        }

        public Image Icon
        {
            get { return Properties.Resources.gear1; }
        }

        public string Name
        {
            get { return "迈迪齿轮设计"; }
        }

        public string Version
        {
            get { return "1.0.0"; }
        }

        public void Load()
        {

        }

        public void Run()
        {
            Interop.Office.Core.frmGear f = new Interop.Office.Core.frmGear();
            // ShowDialog blocks until the window closes, so a host that calls Load, Run and UnLoad
            // in turn reaches UnLoad only afterwards.
            f.ShowDialog();

        }

        public void UnLoad()
        {

        }

        #endregion
    }
}
