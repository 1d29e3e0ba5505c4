/*
 * Static state shared across the add-in: the host application, command manager, cookie, and a
 * cached host major version.
 */
using SolidWorks.Interop.sldworks;
using System.Diagnostics;

namespace Galrarix.Melretra.SW
{
    public class SwAddinGlobal
    {
        public static ISldWorks SldWorksApp { get; set; }
        public static CommandManager cmdMgr { get; set; }
        public static int Cookie { get; set; }

        static int _version = -1;
        public static int Version {
            get {
                // Read once from SLDWORKS.exe in the host's executable folder. SldWorksApp must be
                // set first.
                if(_version <= 0)
                {
                    var swInfo = FileVersionInfo.GetVersionInfo(SldWorksApp.GetExecutablePath() + "\\SLDWORKS.exe");
                    return _version = swInfo.ProductMajorPart;
                }
                return _version;
            }
        }
    }
}
