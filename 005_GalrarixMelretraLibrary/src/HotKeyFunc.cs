/*
 * Hotkey functions; ScreenShot is the only member, with value 0.
 */
namespace Galrarix.Melretra.Library
{
    public enum HotKeyFunc
    {
        ScreenShot = 0
    }
}
