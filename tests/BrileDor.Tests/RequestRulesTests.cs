using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using Syvetia.MSWord.API.Widgets.Presentation;
using Syvetia.MSWord.API.Widgets.Tables;
using Syvetia.MSWord.API.Widgets.Text;
using Syvetia.MSWord.ContentBuilders.Implementation;
using Syvetia.MSWord.Data;
using Syvetia.MSWord.Enums;
using Syvetia.MSWord.Models;
using Syvetia.MSWord.Widgets.Implementation;
using Syvetia.MSWord.Widgets.Models;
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

        [Fact]
        public void TableXml_PutsRowAndCellPropertiesWhereWordReadsThem()
        {
            var cell = new TableCellModel
            {
                Content = new Content { Paragraphs = new List<Paragraph> { new Paragraph { Spans = new List<Span> { new Span("Crane") } } } },
                ColSpan = 2,
                Borders = TableBorderOptions.Top,
                Styles = new Styles { VerticalAlignment = DocumentFormat.OpenXml.Wordprocessing.TableVerticalAlignmentValues.Center }
            };
            var row = new TableRowModel { IsHeader = true, Borders = TableBorderOptions.Left, Cells = { cell } };
            var xml = new TableBuilder().GetTableXml(new TableModel { Rows = { row } }, "widget", 2, new TableSettings(null), "Footer", 12, 8);

            using (var document = WordprocessingDocument.FromFlatOpcString(xml))
            {
                Assert.Equal("", string.Join(Environment.NewLine, new OpenXmlValidator(FileFormatVersions.Office2010).Validate(document).Where(error => error.Path.XPath.Contains("/w:tr[")).Select(error => error.Path.XPath + ": " + error.Description)));
            }
        }
    }
}
