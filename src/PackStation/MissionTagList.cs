using System;

namespace PackStation
{
    /// <summary>
    /// Tells the kind of a tag from its EPC, given in hex: the header byte, the first two digits,
    /// names the coding. An SGTIN-96 (30) marks a product item, an SSCC-96 (31) a shipping unit.
    /// </summary>
    public static class MissionTagList
    {
        private const string ProductHeader = "30";
        private const string ShippingHeader = "31";

        public static bool IsProductTag(string epc)
        {
            return epc.StartsWith(ProductHeader, StringComparison.Ordinal);
        }

        public static bool IsShippingTag(string epc)
        {
            return epc.StartsWith(ShippingHeader, StringComparison.Ordinal);
        }
    }
}
