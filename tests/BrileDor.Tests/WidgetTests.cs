using System;
using System.Linq;
using System.Windows.Forms;
using BrileDor.Controls;
using Microsoft.Office.Interop.Word;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.Enums;
using Syvetia.MSWord.Models;
using Syvetia.Tests.Shared;
using Xunit;

namespace BrileDor.Tests
{
    /// <summary>Risks &amp; Opportunities widgets inserted, refreshed, saved and reopened (seed/word.json of the API stand-in).</summary>
    public class WidgetTests
    {
        private const string Category = "Risks & Opportunities";
        private const string DetailsList = "Risks and Opportunities Details List";
        private const string Summary = "Risks and Opportunities Summary";

        public WidgetTests()
        {
            ApiServer.EnsureStarted();
        }

        private static ComboBox TypeComboBox(WidgetConfigurationPanel panel)
        {
            // Both controls are reached through private field names, so renaming either field
            // breaks this at run time, not at compile time.
            return WordAddin.FieldOf<ComboBox>(WordAddin.FieldOf<WidgetRiskAndOpportunityOptions>(panel, "riskAndOpportunityOptionsPanel"), "widgetRiskAndOpportunityTypeComboBox");
        }

        private static ComboBox StatusComboBox(WidgetConfigurationPanel panel)
        {
            return WordAddin.FieldOf<ComboBox>(WordAddin.FieldOf<WidgetRiskAndOpportunityOptions>(panel, "riskAndOpportunityOptionsPanel"), "statusComboBox");
        }

        [Fact]
        public void InsertTableAndChart_RefreshTheSelectedOneWithOtherOptions_AndRefreshReportWithNewDates()
        {
            using (var addin = new WordAddin(WordAddin.WriteDocument("Monthly report", "End")))
            {
                addin.Connect();
                addin.Select(0, collapsed: true);
                addin.InsertWidget(Category, DetailsList);
                var table = addin.Data.Widgets.Last();
                // Row 0 is the header row, and column 1 holds each item's title.
                Assert.Equal(new[] { "Title", "Steel price increase", "Asbestos in roof void", "Tenant fit-out variation", "Crane availability delay",
                    "Utility diversion late", "Early handover bonus", "Value engineering of deck", "School holiday works window", "Night works permit refused" },
                    addin.TableOf(table.Id).Select(row => row[1]));
                Assert.Equal(new[] { "Monthly report", "Risks and Opportunities" }, addin.Document.ParagraphTexts.Take(2));

                // End - 1 stays before the document's final paragraph mark, so the chart goes at
                // the end of the existing text.
                addin.Select(addin.Document.Content.End - 1, collapsed: true);
                addin.InsertWidget(Category, Summary);
                var chart = addin.Data.Widgets.Last();
                // Both expected widths fit 20 + 40 per bar: 20 + 8 × 40 = 340 here, and 20 + 4 ×
                // 40 = 180 after the new dates.
                Assert.Equal(340, addin.ChartWidthOf(chart.Id)); // 8 bars: risks and opportunities of 5 projects

                // selecting the table opens its options; refreshing with Opportunity keeps them in the report
                addin.Select(addin.Document.Tables[1].Range.Start);
                // Opening the options of the selected widget happens asynchronously. Choosing a
                // type before this passes would act on the panel's earlier state.
                addin.WaitFor(() => addin.ConfigurationPanel.IsEditingExistingWidget);
                WordAddin.Choose(TypeComboBox(addin.ConfigurationPanel), "Opportunity");
                addin.ClickInsertOrRefresh();
                Assert.Equal(new[] { "Title", "Tenant fit-out variation", "Early handover bonus", "Value engineering of deck", "School holiday works window" },
                    addin.TableOf(table.Id).Select(row => row[1]));
                // The chosen type must also reach the widget data, because that is what gets saved
                // with the document.
                Assert.Equal(RiskOrOpportunityType.Opportunity, ((RiskAndOpportunityWidgetData)addin.Data.Widgets.Single(x => x.Id == table.Id)).Type);

                // Refresh Report after new report dates replaces both
                addin.Click("reportSettingsRibbonButton");
                var dateSelector = WordAddin.FieldOf<DateSelector>(addin.Pane<ReportSettingsTaskPane>("reportSettingsTaskPane"), "dateSelector");
                // Custom is chosen before the pickers are set, so the refresh uses 1 March to 30
                // April 2024.
                WordAddin.Choose(WordAddin.FieldOf<ComboBox>(dateSelector, "quickOptionComboBox"), "Custom");
                WordAddin.FieldOf<CustomDateTimePicker>(dateSelector, "fromDatePicker").Value = new DateTime(2024, 3, 1);
                WordAddin.FieldOf<CustomDateTimePicker>(dateSelector, "toDatePicker").Value = new DateTime(2024, 4, 30);
                addin.Click("refreshReportButton");
                // The refresh is asynchronous. The chart width is what shows it has finished.
                addin.WaitFor(() => addin.ChartWidthOf(chart.Id) == 180); // 4 bars
                // The Opportunity type chosen earlier still applies, and only two opportunities
                // fall in the new range.
                Assert.Equal(new[] { "Title", "Tenant fit-out variation", "Value engineering of deck" }, addin.TableOf(table.Id).Select(row => row[1]));
                // The refresh must replace the table and chart in place. Any extra table or inline
                // shape would mean a duplicate.
                Assert.Equal(1, addin.Document.Tables.Count);
                Assert.Equal(1, addin.Document.InlineShapes.Count);
                Assert.Contains("End", addin.Document.ParagraphTexts);
                // No "Loading" placeholder paragraph may remain once the refresh is done.
                Assert.DoesNotContain(addin.Document.ParagraphTexts, text => text.StartsWith("Loading"));
                Assert.Empty(addin.Messages);
            }
        }

        [Fact]
        public void TheAllStatus_ListsClosedOutItems_AndStaysChosenWhenTheWidgetIsEdited()
        {
            using (var addin = new WordAddin(WordAddin.WriteDocument("Monthly report")))
            {
                addin.Connect();
                addin.Select(0, collapsed: true);
                // The callback changes the panel before the insert, so the table is built with
                // status All.
                addin.InsertWidget(Category, DetailsList, panel => WordAddin.Choose(StatusComboBox(panel), "All"));
                // Column 3 holds the status.
                Assert.Contains("Closed Out", addin.TableOf(addin.Data.Widgets.Single().Id).Select(row => row[3]));

                addin.Select(addin.Document.Tables[1].Range.Start);
                addin.WaitFor(() => addin.ConfigurationPanel.IsEditingExistingWidget);
                // Editing must show the stored status, not the panel's default.
                Assert.Equal("All", StatusComboBox(addin.ConfigurationPanel).Text);
            }
        }

        [Fact]
        public void TheReportSettingsAndWidgets_AreSavedInTheDocument_AndComeBackWhenReopened()
        {
            var file = WordAddin.WriteDocument("Monthly report");
            string widgetId;
            using (var addin = new WordAddin(file))
            {
                addin.Connect();
                // Report settings are set straight on the document data before the widget is
                // inserted, so the widget uses project 101 from 1 January 2024.
                addin.Data.ProjectIds = new System.Collections.Generic.List<int> { 101 };
                addin.Data.ProjectName = "Riverside Apartments";
                addin.Data.DateSelection = DateSelectionType.Custom;
                addin.Data.ReportFromDate = new DateTime(2024, 1, 1);
                addin.Select(0, collapsed: true);
                addin.InsertWidget(Category, DetailsList, panel => WordAddin.Choose(TypeComboBox(panel), "Risk"));
                widgetId = addin.Data.Widgets.Single().Id;
                // Saving writes the settings and the widget into the file, and the second instance
                // reads only that.
                addin.Save();
            }

            using (var addin = new WordAddin(file))
            {
                // These checks run before Connect, so the values come from the saved file alone.
                Assert.Equal(new[] { 101 }, addin.Data.ProjectIds);
                Assert.Equal("Riverside Apartments", addin.Data.ProjectName);
                Assert.Equal(new DateTime(2024, 1, 1), addin.Data.ReportFromDate);
                var widget = Assert.IsType<RiskAndOpportunityWidgetData>(addin.Data.Widgets.Single());
                Assert.Equal(widgetId, widget.Id);
                Assert.Equal(RiskOrOpportunityType.Risk, widget.Type);
                // Skip(1) drops the header row. Only one risk of project 101 falls in the saved
                // range.
                Assert.Equal(new[] { "Crane availability delay" }, addin.TableOf(widgetId).Skip(1).Select(row => row[1]));

                addin.Connect();
                addin.Select(addin.Document.Tables[1].Range.Start);
                addin.WaitFor(() => addin.ConfigurationPanel.IsEditingExistingWidget);
                Assert.Equal("Risk", TypeComboBox(addin.ConfigurationPanel).Text);
            }
        }

        [Fact]
        public void ThePane_OnAScreenOfLargerScale_ScalesItsFontsAndKeepsThemBold()
        {
            using (var addin = new WordAddin(WordAddin.WriteDocument("Monthly report")))
            {
                addin.Connect();
                addin.WidgetsPane.RaiseDPIChanged(1.5f);
                var title = WordAddin.FieldOf<Label>(addin.ConfigurationPanel, "titleLabel");
                // 12.375 = 8.25 × 1.5. Bold is checked too, because a font rebuilt from a size
                // alone would lose its style.
                Assert.Equal(new { Size = 12.375f, Bold = true }, new { title.Font.Size, title.Font.Bold });
            }
        }
    }
}
