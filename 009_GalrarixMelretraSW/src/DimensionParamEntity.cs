/*
 * A plain data holder with three string properties, N, V and T.
 */
namespace Galrarix.Melretra.SW
{
    public class DimensionParamEntity
    {
        public string N { get; set; }
        public string V { get; set; }
        public string T { get; set; }
    }
}
