/*
 * Plugin entry point for a host application: it reports a fixed name, description, id and version,
 * loads its icon from embedded resources, and opens the worm design form when run; Load and UnLoad
 * do nothing.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

using Galrarix.Plugin;

namespace WormGearAndWormDesign
{
    public class WormGear : IPlugin
    {
        #region IPlugin 成员

        public string Description
        {
            get { return "蜗轮蜗杆的参数化设计。通过键入蜗轮蜗杆的设计参数，自动生成合理的三维模型。"; }
        }

        public string GUID
        {
            get { return "0214"; }
        }

        public Image Icon
        {
            get
            {
                // Stays null if the resource lookup throws or the object is not a Bitmap, because
                // the empty catch swallows every exception.
                Image image = null;
                try
                {

                    // A new ResourceManager is built on every read of Icon, so the icon is not
                    // cached.
                    ResourceManager imageManagment = new ResourceManager("WormGearAndWormDesign.Properties.Resources",
                                                                        Assembly.GetExecutingAssembly());
                    object obj = imageManagment.GetObject("app");
                    image = (Bitmap)obj;
                }
                catch
                {

                }
                return image;
            }
        }

        public string Name
        {
            get { return "蜗轮蜗杆"; }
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
            Interop.Office.Core.frmExpert_Worm f = new Interop.Office.Core.frmExpert_Worm();
            // ShowDialog is modal, so Run does not return until the user closes the form.
            f.ShowDialog();

        }

        public void UnLoad()
        {

        }

        #endregion
    }
}
