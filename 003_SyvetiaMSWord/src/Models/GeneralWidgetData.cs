using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The options of a general widget: the dashboard summary it renders (mapped to SummaryDashboardId and SummaryWidgetId).
    /// </summary>
    public class GeneralWidgetData : StandardWidgetData
    {
        public int DashboardSummaryDashboardId { get; set; }
        public int DashboardSummaryWidgetId { get; set; }
    }
}
