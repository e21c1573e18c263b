/*
 * Fields shared by widget requests: the widget URL and a base path that defaults to "widgets".
 */
namespace Syvetia.MSWord.API.Widgets
{
	public abstract class BaseWidgetRequest : IWidgetRequest
	{
		public string WidgetUrl { get; set; }

		public string WidgetsBasePath { get; set; } = "widgets";
	}
}
