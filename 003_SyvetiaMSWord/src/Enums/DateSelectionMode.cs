/*
 * Chooses report-wide or per-widget date selection; ReportLevel is the default.
 */
namespace Syvetia.MSWord.Enums
{
    public enum DateSelectionMode
    {
        ReportLevel = 0,
        WidgetLevel = 1
    }
}
