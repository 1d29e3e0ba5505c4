using System.IO;
using SolidWorks.Interop.sldworks;

namespace Interop.Office.Core
{
    /// <summary>
    /// Paths, the SolidWorks application and the databases the worm-gear forms share.
    /// </summary>
    internal static class AllData
    {
        /// <summary>Folder of the plug-in DLL, which holds gear\, WYX\ and the gear database; no trailing separator.</summary>
        internal static string StartUpPath = Path.GetDirectoryName(typeof(AllData).Assembly.Location);

        /// <summary>Help file the F1 key opens.</summary>
        internal static string strHelpFile = Path.Combine(StartUpPath, "help.chm");

        /// <summary>The SolidWorks application; null means no CAD system, and nothing is built.</summary>
        internal static SldWorks iSwApp = new SldWorksClass();

        /// <summary>
        /// A new document made from the template file. The two flags are always false here.
        /// </summary>
        internal static object NewDoc(bool visible, bool readOnly, string template)
        {
            return iSwApp.NewDocument(template, 0, 0, 0);
        }

        /// <summary>The access object of the named database.</summary>
        internal static DBMethod getDBMethod(dbnames name)
        {
            return new DBMethod(Path.Combine(StartUpPath, name + ".db"));
        }
    }

    /// <summary>Names of the databases beside the plug-in.</summary>
    internal enum dbnames
    {
        gear
    }
}
