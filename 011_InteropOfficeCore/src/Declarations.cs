[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("WormGearAndWormDesign.Tests")]
// Namespaces the files name in their usings; nothing in them is used.
namespace Microsoft.Office.Interop.Excel { }
namespace WormGearAndWormDesign.Common { }

namespace Interop.Office.Core
{
    /// <summary>Folders GetSystemPath.getPath maps to paths.</summary>
    internal enum SystemPathName
    {
        Desktop, Appdata, Cache, Cookies, Favorites, History, Personal, Programs, ProgramFiles, Recent, Sendto,
        Startmenu, Startup, System, Templates
    }
}
