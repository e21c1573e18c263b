using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrileDor.Controls;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.Models;
using Syvetia.Tests.Shared;
using Xunit;

namespace BrileDor.Tests
{
    /// <summary>
    /// One widget of each category inserted through its options panel (seed/word-categories.json of the API stand-in; the
    /// report covers all projects of licence 1 unless a test sets them).
    /// </summary>
    public class CategoryWidgetTests
    {
        public CategoryWidgetTests()
        {
            ApiServer.EnsureStarted();
        }

        private static T Panel<T>(WidgetConfigurationPanel panel, string field) => WordAddin.FieldOf<T>(panel, field);

        /// <summary>Waits until the panel's combo box has loaded more than its default item, then chooses text.</summary>
        private static void ChooseLoaded(WordAddin addin, ComboBox comboBox, string text)
        {
            addin.WaitFor(() => comboBox.Items.Cast<object>().Select(comboBox.GetItemText).Contains(text));
            WordAddin.Choose(comboBox, text);
        }

        /// <summary>The inserted widget's table rows without the header row, as the given columns.</summary>
        private static IEnumerable<string> Rows(WordAddin addin, params int[] columns)
        {
            return addin.TableOf(addin.Data.Widgets.Last().Id).Skip(1).Select(row => string.Join(" | ", columns.Select(column => row[column])));
        }

        /// <summary>The HSE event list's optional columns checklist, once its panel shows.</summary>
        private static CheckedListBox OptionalColumns(WidgetConfigurationPanel panel)
        {
            return WordAddin.FieldOf<CheckedListBox>(Panel<WidgetIncidentOptions>(panel, "incidentOptionsPanel"), "optionalPropertiesCheckedListBox");
        }

        /// <summary>A click on an unselected row of the checklist: it is checked and becomes the selected row.</summary>
        private static void ClickToCheck(CheckedListBox checkList, int index)
        {
            checkList.SetItemChecked(index, true);
            checkList.SelectedIndex = index;
        }

        private static WordAddin StartConnected(string file = null)
        {
            var addin = new WordAddin(file ?? WordAddin.WriteDocument("Report"));
            addin.Connect();
            addin.Select(0, collapsed: true);
            return addin;
        }

        [Fact]
        public void Audits_ByProject_OfTheChosenTemplate_AndEditingShowsTheTemplate()
        {
            using (var addin = StartConnected())
            {
                addin.InsertWidget("HSE", "Audits by Project", panel =>
                {
                    var audits = Panel<WidgetAuditOptions>(panel, "auditOptionsPanel");
                    WordAddin.Choose(WordAddin.FieldOf<ComboBox>(audits, "auditStatusComboBox"), "All");
                    ChooseLoaded(addin, WordAddin.FieldOf<ComboBox>(audits, "auditTemplateComboBox"), "Scaffold Inspection");
                });

                Assert.Equal(new[] { "Station Quarter Offices | 2 | 2 | 0" }, Rows(addin, 0, 1, 2, 3));
                Assert.Equal(2, ((AuditWidgetData)addin.Data.Widgets.Single()).LicenceTemplateId);

                addin.Select(addin.Document.Tables[1].Range.Start);
                var template = WordAddin.FieldOf<ComboBox>(Panel<WidgetAuditOptions>(addin.ConfigurationPanel, "auditOptionsPanel"), "auditTemplateComboBox");
                addin.WaitFor(() => template.Text == "Scaffold Inspection");
            }
        }

        [Fact]
        public void Audits_AccreditationReport_WithProjectsWithoutAudits_OpensForEditingWhenReopened()
        {
            var file = WordAddin.WriteDocument("Report");
            using (var addin = StartConnected(file))
            {
                addin.InsertWidget("HSE", "Company Accreditation Report", panel =>
                    WordAddin.FieldOf<CheckBox>(Panel<WidgetAuditOptions>(panel, "auditOptionsPanel"), "includeProjectsWithoutAuditsCheckBox").Checked = true);
                addin.Save();
            }

            using (var addin = StartConnected(file))
            {
                addin.Select(addin.Document.Tables[1].Range.Start);
                addin.WaitFor(() => addin.ConfigurationPanel.IsEditingExistingWidget);
                Assert.Empty(addin.Messages);
                var audits = Panel<WidgetAuditOptions>(addin.ConfigurationPanel, "auditOptionsPanel");
                Assert.True(WordAddin.FieldOf<CheckBox>(audits, "includeProjectsWithoutAuditsCheckBox").Checked);
                Assert.False(audits.Controls.Find("Limit", true).Single().Enabled);
            }
        }

        [Fact]
        public void Incidents_SummaryList_OfOneCompany_Closed()
        {
            using (var addin = StartConnected())
            {
                addin.InsertWidget("HSE", "HSE Event Summary List", panel =>
                {
                    var incidents = Panel<WidgetIncidentOptions>(panel, "incidentOptionsPanel");
                    var companies = WordAddin.FieldOf<ListBox>(incidents, "widgetConfigurationIncidentCompaniesListBox");
                    addin.WaitFor(() => companies.Items.Cast<object>().Select(companies.GetItemText).Contains("Coastal Groundworks Ltd"));
                    companies.ClearSelected();
                    companies.SetSelected(companies.Items.Cast<object>().Select(companies.GetItemText).ToList().IndexOf("Coastal Groundworks Ltd"), true);
                    ChooseLoaded(addin, WordAddin.FieldOf<ComboBox>(incidents, "widgetConfigurationIncidentStatusComboBox"), "Closed");
                });

                Assert.Equal(new[] { "14/06/2026 | Coastal Groundworks Ltd | Event 10", "22/09/2026 | Coastal Groundworks Ltd | Event 17" }, Rows(addin, 0, 3, 5));
            }
        }

        [Fact]
        public void Incidents_SummaryList_UncheckingTheSelectedOptionalColumn_LeavesItOut()
        {
            using (var addin = StartConnected())
            {
                addin.InsertWidget("HSE", "HSE Event Summary List", panel =>
                {
                    var optional = OptionalColumns(panel);
                    ClickToCheck(optional, 0);
                    ClickToCheck(optional, 1);
                    optional.SetItemChecked(1, false); // the space key on the selected row
                });

                var header = addin.TableOf(addin.Data.Widgets.Single().Id)[0];
                Assert.Equal("Agency Name", header.Last());
                Assert.DoesNotContain("Conclusions", header);
            }
        }

        [Fact]
        public void Incidents_SummaryList_OnlyFittingA3_IsNotAddedToTheReportWhenDeclined()
        {
            using (var addin = StartConnected())
            {
                addin.InsertWidget("HSE", "HSE Event Summary List", panel =>
                {
                    var optional = OptionalColumns(panel);
                    for (var index = 0; index < optional.Items.Count; index++)
                    {
                        ClickToCheck(optional, index);
                    }
                });

                Assert.Contains("A3", Assert.Single(addin.Messages));
                Assert.Empty(addin.Data.Widgets);
                Assert.Equal(0, addin.Document.Tables.Count);
            }
        }

        [Fact]
        public void Defects_Chart_OfTheAssignedCompany_IsDrawnFromTheRequestedFilters()
        {
            using (var addin = StartConnected())
            {
                addin.InsertWidget("Quality", "Overdue v On Time Defects by Company", panel =>
                    ChooseLoaded(addin, WordAddin.FieldOf<ComboBox>(Panel<WidgetDefectOptions>(panel, "defectOptionsPanel"), "defectAssignedToCompanyComboBox"), "Coastal Groundworks Ltd"));

                Assert.Equal(100, addin.ChartWidthOf(addin.Data.Widgets.Single().Id)); // overdue and on-time bars of one company
                var request = ApiServer.GetState("word-requests").Split(new[] { "\"Widget\":" }, System.StringSplitOptions.None)
                    .Last(record => record.StartsWith("\"overdue-v-on-time-defects-by-company\""));
                Assert.Contains("\"AssignedToCompanyId\":303", request);
                Assert.Contains("\"Status\":\"open\"", request);
            }
        }

        [Fact]
        public void Time_ActivityTracker_OfOneCategory_Completed()
        {
            using (var addin = StartConnected())
            {
                addin.InsertWidget("Time", "Activity Tracker Summary", panel =>
                {
                    var time = Panel<WidgetTimeOptions>(panel, "timeOptionsPanel");
                    ChooseLoaded(addin, WordAddin.FieldOf<ComboBox>(time, "activityTrackerCategories"), "Design");
                    WordAddin.Choose(WordAddin.FieldOf<ComboBox>(time, "activityTrackerStatus"), "Completed");
                });

                Assert.Equal(new[] { "ACT-04 | Install plant 4 | Completed", "ACT-01 | Test systems 11 | Completed" }, Rows(addin, 0, 1, 5));
            }
        }

        [Fact]
        public void Rfis_List_ReceivedAndClosed_AndEditingShowsTheSavedFilters()
        {
            using (var addin = StartConnected())
            {
                addin.InsertWidget("RFIs", "RFI List", panel =>
                {
                    var rfis = Panel<WidgetRfiOptions>(panel, "rfiOptionsPanel");
                    WordAddin.Choose(WordAddin.FieldOf<ComboBox>(rfis, "rfiDirectionComboBox"), "Received by Northgate Construction Ltd");
                    WordAddin.Choose(WordAddin.FieldOf<ComboBox>(rfis, "rfiStatusComboBox"), "Closed");
                });

                Assert.Equal(new[] { "RFI-008 | Northgate Construction Ltd | Closed" }, Rows(addin, 0, 4, 6));

                addin.Select(addin.Document.Tables[1].Range.Start);
                var panelRfis = Panel<WidgetRfiOptions>(addin.ConfigurationPanel, "rfiOptionsPanel");
                Assert.Equal("Received by Northgate Construction Ltd", WordAddin.FieldOf<ComboBox>(panelRfis, "rfiDirectionComboBox").Text);
                Assert.Equal("Closed", WordAddin.FieldOf<ComboBox>(panelRfis, "rfiStatusComboBox").Text);
            }
        }

        [Fact]
        public void Cost_TradeSummary_AgainstTheTargetBudget()
        {
            using (var addin = StartConnected())
            {
                addin.InsertWidget("Cost", "Cost Trade Summary", panel =>
                    WordAddin.Choose((ComboBox)Panel<WidgetCostOptions>(panel, "costOptionsPanel").Controls.Find("ProgramType", true).Single(), "Target"));

                Assert.Equal(new[] { "Electrical | 360,000", "Groundworks | 207,000", "Mechanical | 154,800", "Preliminaries | 291,600" }, Rows(addin, 0, 1));
                Assert.Equal(0, ((CostWidgetData)addin.Data.Widgets.Single()).ProgramType);
            }
        }

        [Fact]
        public void Cost_IsHidden_WithoutCostAccess()
        {
            using (var addin = new WordAddin(WordAddin.WriteDocument("Report")))
            {
                addin.Connect("single.user@example.com", "Password3!");
                Assert.NotNull(WordAddin.Find<RadioButton>(addin.WidgetsPane, "Time"));
                Assert.Null(WordAddin.Find<RadioButton>(addin.WidgetsPane, "Cost"));
            }
        }

        [Fact]
        public void General_DashboardSummary_TopFiveProjects()
        {
            using (var addin = StartConnected())
            {
                addin.InsertWidget("General", "Dashboard Summary", panel =>
                {
                    var general = Panel<WidgetGeneralOptions>(panel, "generalOptionsPanel");
                    ChooseLoaded(addin, WordAddin.FieldOf<ComboBox>(general, "dashboardSummaryComboBox"), "HSE Dashboard - Events");
                    addin.WaitFor(() => general.Controls.Find("Limit", true).Length == 1);
                    WordAddin.Choose((ComboBox)general.Controls.Find("Limit", true).Single(), "Top 5");
                });

                Assert.Equal(new[] { "North Road Primary School | 3", "Canal Street Car Park | 2", "Riverside Apartments | 2", "City Library Extension | 1",
                    "Station Quarter Offices | 1" }, Rows(addin, 0, 1));

                addin.Select(addin.Document.Tables[1].Range.Start);
                addin.WaitFor(() => addin.ConfigurationPanel.IsEditingExistingWidget);
                Assert.Equal("Top 5", Panel<WidgetGeneralOptions>(addin.ConfigurationPanel, "generalOptionsPanel").Controls.Find("Limit", true).Single().Text);
            }
        }

        [Fact]
        public void TimeCategory_TypeFilterKeepsOneFilterType_AndALicenceChangeReturnsThePaneToTheList()
        {
            using (var addin = StartConnected())
            {
                var pane = addin.WidgetsPane;
                WordAddin.Find<RadioButton>(pane, "Time").Checked = true;
                var typeFilter = WordAddin.FieldOf<ComboBox>(pane, "widgetTypeFilter");
                Assert.Equal(3, typeFilter.Items.Count);
                WordAddin.Choose(typeFilter, "Activity Tracker");
                Assert.Null(WordAddin.Find<RadioButton>(pane, "Task List"));

                WordAddin.Find<RadioButton>(pane, "Activity Tracker Summary").Checked = true;
                Assert.True(addin.ConfigurationPanel.Visible);
                addin.Get<AddinExpress.MSO.ADXRibbonDropDown>("licenceDropDown").PerformAction("2");
                addin.WaitFor(() => !addin.ConfigurationPanel.Visible);
            }
        }

        [Fact]
        public void SingleProjectWidget_IsRefused_ForAMultiProjectReport_AndInsertedForOneProject()
        {
            using (var addin = StartConnected())
            {
                addin.Data.ProjectIds = new List<int> { 101, 102 };
                WordAddin.Find<RadioButton>(addin.WidgetsPane, "Time").Checked = true;
                WordAddin.Find<RadioButton>(addin.WidgetsPane, "Task List").Checked = true;
                addin.ClickInsertOrRefresh();

                Assert.Empty(addin.Data.Widgets);
                Assert.Equal(0, addin.Document.Tables.Count);
                Assert.Equal("Please select a project to continue", WordAddin.FieldOf<Button>(addin.ConfigurationPanel, "insertWidgetButton").Text);

                addin.Data.ProjectIds = new List<int> { 101 };
                addin.ClickInsertOrRefresh();
                addin.WaitFor(() => addin.Data.Widgets.Any());
                Assert.Equal(new[] { "Frame 4 | 100%", "Groundworks 1 | 100%", "Frame 2 | 100%", "Envelope 3 | 25%" }, Rows(addin, 0, 3));
            }
        }

        [Fact]
        public void SingleProjectWidget_StoredWithAllProjects_OpensWithNoProjectChosen()
        {
            using (var addin = StartConnected())
            {
                addin.Data.ProjectIds = new List<int> { 101 };
                addin.InsertWidget("Time", "Task List");
                // as a report keeps it from when the widget took several projects: customised to all projects
                var stored = addin.Data.Widgets.Single();
                stored.UseDefaultProject = false;
                stored.ProjectIds = new List<int>();

                addin.Select(addin.Document.Tables[1].Range.Start);
                addin.WaitFor(() => addin.ConfigurationPanel.IsEditingExistingWidget);
                var projects = WordAddin.FieldOf<ListBox>(Panel<WidgetConfigurationDefaultOptions>(addin.ConfigurationPanel, "defaultOptionsPanel"), "projectListBox");
                Assert.Equal(SelectionMode.One, projects.SelectionMode);
                Assert.Empty(projects.SelectedItems);
            }
        }
    }
}
