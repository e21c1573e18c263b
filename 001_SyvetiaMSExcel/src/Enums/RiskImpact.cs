/*
 * Byte-backed impact scale from Negligible (1) to Massive (5), with Unknown as 0. Minor,
 * Significant and Massive carry the alternate names Low, Major and Critical.
 */
namespace Syvetia.MSExcel.Enums
{
    public enum RiskImpact : byte
    {
        Unknown = 0,
        Negligible = 1,
        [AlternateEnumName("Low")]
        Minor = 2,
        Moderate = 3,
        [AlternateEnumName("Major")]
        Significant = 4,
        [AlternateEnumName("Critical")]
        Massive = 5
    }
}
