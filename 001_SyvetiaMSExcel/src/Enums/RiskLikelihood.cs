/*
 * Byte-backed likelihood scale from Rare (1) to AlmostCertain (5), with Unknown as 0.
 */
namespace Syvetia.MSExcel.Enums
{
    public enum RiskLikelihood : byte
    {
        Unknown = 0,
        Rare = 1,
        Unlikely = 2,
        Possible = 3,
        Likely = 4,
        [AlternateEnumName("Almost Certain")]
        AlmostCertain = 5
    }
}
