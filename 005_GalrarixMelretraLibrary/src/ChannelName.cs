/*
 * Two channel name strings that LocalChannel.SendMessage calls here pass.
 */
namespace Galrarix.Melretra.Library
{
    public static class ChannelName
    {
        public const string SwToMelretra = "md_sw_to_melretra";
        public const string MelretraToSw = "md_melretra_to_sw";
    }
}
