// Namespaces the usings of Main.cs and Core/Channel.cs name; they hold no types.
namespace Galrarix.Plugin.SwPropWrite.Forms { }
namespace Galrarix.Plugin.SwPropWrite.Core.DBFile { }
namespace Galrarix.Plugin.SwPropWrite.Core.Slasm { }
namespace Galrarix.Plugin.SwPropWrite.Core.Sldprt { }
namespace Galrarix.Plugin.SwPropWrite.Core.SolidWorksObj { }
