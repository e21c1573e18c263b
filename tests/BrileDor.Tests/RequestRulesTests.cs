using System;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Enums;
using Syvetia.MSWord.Models;
using Syvetia.MSWord.Widgets.Implementation;
using Xunit;

namespace BrileDor.Tests
{
    /// <summary>Which dates a widget request carries: the report's (custom or quick option) or the widget's own.</summary>
    public class RequestRulesTests
    {
        [Fact]
        public void WidgetDates_FollowTheReportUnlessTheWidgetHasItsOwn()
        {
            var helper = new WidgetDateHelper();
            var report = new DocumentData { DateSelection = DateSelectionType.Custom, ReportFromDate = new DateTime(2024, 3, 1), ReportToDate = new DateTime(2024, 4, 30) };

            // no dates of its own: the report's, and the widget is marked as using them
            var widget = new StandardWidgetData();
            Assert.Equal((new DateTime(2024, 3, 1), new DateTime(2024, 4, 30)), helper.GetWidgetDates(widget, report));
            Assert.True(widget.UseDefaultDates);

            // the report's quick option is worked out from today
            report.DateSelection = DateSelectionType.ThisYear;
            Assert.Equal((new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year, 12, 31)), helper.GetWidgetDates(widget, report));

            // a widget with its own range keeps it
            var ownDates = new StandardWidgetData { StartDate = new DateTime(2023, 1, 1), EndDate = new DateTime(2023, 6, 30) };
            Assert.Equal((new DateTime(2023, 1, 1), new DateTime(2023, 6, 30)), helper.GetWidgetDates(ownDates, report));
            Assert.False(ownDates.UseDefaultDates);
        }
    }
}
