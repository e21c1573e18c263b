/*
 * Tells a risk from an opportunity; with no explicit numbers, default(RiskOrOpportunityType) is
 * Risk.
 */
namespace Syvetia.MSExcel.Enums
{
    public enum RiskOrOpportunityType
    {
        Risk,
        Opportunity
    }
}
