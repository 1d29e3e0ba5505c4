/*
 * Holds constant names for four message channels: two opposite-direction sw/melretra channels,
 * plus the Bom client and server.
 */
namespace Galrarix.Melretra.SW
{
    /// <summary>
    /// 通道名称
    /// </summary>
    public static class ChannelName
    {
        public const string SwToMelretra = "md_sw_to_melretra";
        public const string MelretraToSw = "md_melretra_to_sw";
        public const string BomClient = "BomClientChannel";
        public const string BomServer = "BomServerChannel";
    }
}
