/*
 * Risk status filter and the risk-or-opportunity kind.
 */
namespace Syvetia.MSWord.API.Enums
{
    public enum RiskAcceptedStatus
    {
        All = 0,
        Active = 1,
        ClosedOut = 2,
        /// <summary>
        /// Null aliases All (0) and Open aliases Active (1).
        /// </summary>
        Null = All,
        Open = Active
    }
    
    public enum RiskOrOpportunityType
    {
        Risk = 0,
        Opportunity = 1
    }
}
