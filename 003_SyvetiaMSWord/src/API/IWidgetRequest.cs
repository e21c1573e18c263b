/*
 * Endpoint location for a widget call, split into base path and widget path.
 */
namespace Syvetia.MSWord.API
{
    public interface IWidgetRequest
    {
        string WidgetsBasePath { get; set; }
        string WidgetUrl { get; set; }
    }
}
