/*
 * Review states of a risk, numbered 0 to 4, with Unknown as the default value.
 */
namespace Syvetia.MSExcel.Enums
{
    public enum RiskStatus
    {
        Unknown,
        New,
        Accepted,
        Rejected,
        Resolved,
    }
}
