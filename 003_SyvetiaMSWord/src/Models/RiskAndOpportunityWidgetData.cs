using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The options of a risks and opportunities widget; the names match GetRiskAndOpportunityWidgetRequest.
    /// </summary>
    public class RiskAndOpportunityWidgetData : StandardWidgetData
    {
        public RiskOrOpportunityType? Type { get; set; }
        public RiskAcceptedStatus? Status { get; set; }
    }
}
