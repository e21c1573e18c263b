/*
 * General widget request that carries the ids of a summary dashboard and a summary widget.
 */
namespace Syvetia.MSWord.API.Widgets
{
	public class GetGeneralWidgetRequest : GetWidgetRequest
	{
		public int SummaryWidgetId { get; set; }

		public int SummaryDashboardId { get; set; }
	}
}
