using Syvetia.MSWord.Data;
using Syvetia.MSWord.Enums;
using Syvetia.MSWord.Models;
using Syvetia.MSWord.Utilities;
using System;

namespace Syvetia.MSWord.Widgets.Implementation
{
    public class WidgetDateHelper : IWidgetDateHelper
    {
        /// <summary>
        /// Figures out the set of dates to use for a given widget given the specific dates/quick option and whether to use defaults
        /// </summary>
        /// <param name="widgetData"></param>
        /// <param name="reportData"></param>
        /// <returns></returns>
        public (DateTime? StartDate, DateTime? EndDate) GetWidgetDates(IWidgetData widgetData, DocumentData reportData)
        {
            // Default the use defaults flag in case it hasn't been set (set to true if there are no dates)
            widgetData.UseDefaultDates ??= !widgetData.StartDate.HasValue && !widgetData.EndDate.HasValue;

            // Once set, the flag is written back to widgetData, so later calls keep it even if
            // dates are added afterwards.
            if (widgetData.UseDefaultDates.Value)
            {
                //Use the default dates from the report settings
                if (!reportData.DateSelection.HasValue || reportData.DateSelection == DateSelectionType.Custom)
                {
                    // Either report date may be null and is passed on unchanged.
                    return (reportData.ReportFromDate, reportData.ReportToDate);
                }

                // Use the quick option dates they have specified
                return DateUtils.GetDatesForQuickOption(reportData.DateSelection.Value);
            }

            // Ignore the defaults and use the widgets specific options
            if (!widgetData.DateSelectionType.HasValue || widgetData.DateSelectionType == DateSelectionType.Custom)
            {
                // A widget with no selection type, or a custom one, uses its own dates even if
                // both are null.
                return (widgetData.StartDate, widgetData.EndDate);
            }

            // Use the quick option dates on the widget
            return DateUtils.GetDatesForQuickOption(widgetData.DateSelectionType.Value);
        }
    }
}
