/*
 * Identifies a widget on a dashboard. DisplayName joins both names, so "Main" and "Totals" give
 * "Main - Totals".
 */
namespace Syvetia.MSWord.API.Models.General
{
	public class DashboardSummaryWidgetModel
	{
		public int DashboardId { get; set; }

		public string DashboardName { get; set; }

		public int WidgetId { get; set; }

		public string WidgetTitle { get; set; }

		public string DisplayName => DashboardName + " - " + WidgetTitle;
	}
}
