/*
 * Numbers three message kinds, write, read and clear, from zero.
 */
namespace Galrarix.Melretra.SW.PropWrite
{
    public enum WPChannelMsgType
    {
        WriteProp = 0,
        ReadProp = 1,
        ClearProp = 2,
    }
}
