using System.Drawing;

namespace Galrarix.Plugin
{
    /// <summary>
    /// The contract a plug-in DLL implements so that a host can list and run it.
    /// </summary>
    public interface IPlugin
    {
        string Description { get; }
        string GUID { get; }
        Image Icon { get; }
        string Name { get; }
        string Version { get; }
        void Load();
        void Run();
        void UnLoad();
    }
}
