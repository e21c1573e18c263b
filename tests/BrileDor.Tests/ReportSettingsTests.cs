using System;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using BrileDor.Controls;
using Microsoft.Office.Core;
using Syvetia.MSWord.Enums;
using Syvetia.Office.Common.API;
using Syvetia.Tests.Shared;
using Xunit;

namespace BrileDor.Tests
{
    /// <summary>The report's project and date range, chosen in their task panes.</summary>
    public class ReportSettingsTests
    {
        public ReportSettingsTests()
        {
            ApiServer.EnsureStarted();
        }

        [Fact]
        public void SelectProject_ListsTheLicenceProjects_SetsTheReportProject_AndIncludeArchivedAddsArchivedOnes()
        {
            using (var addin = new WordAddin(WordAddin.WriteDocument("Monthly report")))
            {
                addin.Connect();
                addin.Click("selectProjectButton");
                var pane = addin.Pane<ProjectSelectorTaskPane>("projectSelectorTaskPane");
                Assert.True(pane.Visible);
                var projectList = WordAddin.FieldOf<ListBox>(pane, "projectList");
                var names = projectList.Items.Cast<BasicReferenceModel<int>>().Select(project => project.Name).ToList();
                Assert.Contains("Riverside Apartments", names);
                Assert.DoesNotContain("Old Mill Conversion", names);

                projectList.SelectedItem = projectList.Items.Cast<BasicReferenceModel<int>>().Single(project => project.Name == "Harbour Bridge Refurbishment");
                Assert.Equal(new[] { 102 }, addin.Data.ProjectIds);
                Assert.Equal("Project:" + Environment.NewLine + "Harbour Bridge Refurbishment", addin.Get<ADXRibbonLabel>("selectedProjectLabel").Caption);

                addin.Click("includeArchivedProjectsButton");
                addin.WaitFor(() => projectList.Items.Cast<BasicReferenceModel<int>>().Any(project => project.Name == "Old Mill Conversion"));
                Assert.True(addin.Data.IncludeArchived);
                Assert.Equal(new[] { 102 }, addin.Data.ProjectIds);
            }
        }

        [Fact]
        public void SelectProject_AfterTheReportsDataPartIsGone_IsKeptWhenSavedAndReopened()
        {
            var file = WordAddin.WriteDocument("Monthly report");
            const string PartId = "{6F9619FF-8B86-D011-B42D-00C04FC964FF}";
            System.IO.File.WriteAllText(file, "<document><p>Monthly report</p><property name=\"SyvetiaData\" type=\"string\">" + PartId + "</property>"
                + "<customXmlPart id=\"" + PartId + "\">&lt;DocumentData /&gt;</customXmlPart></document>");
            using (var addin = new WordAddin(file))
            {
                addin.Connect();
                addin.Click("selectProjectButton");
                var projectList = WordAddin.FieldOf<ListBox>(addin.Pane<ProjectSelectorTaskPane>("projectSelectorTaskPane"), "projectList");
                foreach (CustomXMLPart part in addin.Document.CustomXMLParts.Cast<CustomXMLPart>().ToList())
                {
                    part.Delete();
                }

                projectList.SelectedItem = projectList.Items.Cast<BasicReferenceModel<int>>().Single(project => project.Name == "Harbour Bridge Refurbishment");
                addin.Save();
            }

            using (var addin = new WordAddin(file))
            {
                Assert.Equal(new[] { 102 }, addin.Data.ProjectIds);
            }
        }

        [Fact]
        public void DateRange_SetsTheReportDatesFromAQuickOptionOrACustomRange()
        {
            using (var addin = new WordAddin(WordAddin.WriteDocument("Monthly report")))
            {
                addin.Connect();
                addin.Click("reportSettingsRibbonButton");
                var pane = addin.Pane<ReportSettingsTaskPane>("reportSettingsTaskPane");
                Assert.True(pane.Visible);
                var dateSelector = WordAddin.FieldOf<DateSelector>(pane, "dateSelector");

                WordAddin.Choose(WordAddin.FieldOf<ComboBox>(dateSelector, "quickOptionComboBox"), "Last Month");
                var firstOfThisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                Assert.Equal(DateSelectionType.LastMonth, addin.Data.DateSelection);
                Assert.Equal(firstOfThisMonth.AddMonths(-1), addin.Data.ReportFromDate);
                Assert.Equal(firstOfThisMonth.AddDays(-1), addin.Data.ReportToDate);
                Assert.Contains(firstOfThisMonth.AddMonths(-1).ToString("ddd, dd MMM yyyy") + " to ", addin.Get<ADXRibbonLabel>("selectedDatesLabel").Caption);

                WordAddin.Choose(WordAddin.FieldOf<ComboBox>(dateSelector, "quickOptionComboBox"), "Custom");
                WordAddin.FieldOf<CustomDateTimePicker>(dateSelector, "fromDatePicker").Value = new DateTime(2024, 3, 1);
                WordAddin.FieldOf<CustomDateTimePicker>(dateSelector, "toDatePicker").Value = new DateTime(2024, 4, 30);
                Assert.Equal(DateSelectionType.Custom, addin.Data.DateSelection);
                Assert.Equal(new DateTime(2024, 3, 1), addin.Data.ReportFromDate);
                Assert.Equal(new DateTime(2024, 4, 30), addin.Data.ReportToDate);
                Assert.Equal("Dates: " + Environment.NewLine + "Fri, 01 Mar 2024 to Tue, 30 Apr 2024", addin.Get<ADXRibbonLabel>("selectedDatesLabel").Caption);
            }
        }
    }
}
