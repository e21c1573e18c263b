using System;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using AddinExpress.MSO;
using MivoRo.Controls;
using Newtonsoft.Json.Linq;
using Syvetia.MSExcel.Enums;
using Syvetia.Office.Common.API;
using Syvetia.Tests.Shared;
using Xunit;

namespace MivoRo.Tests
{
    /// <summary>The Other Tables pane's Sync Now: the selected cells reach the API stand-in as Actions or Site Reports.</summary>
    public class OtherTablesSyncTests
    {
        public OtherTablesSyncTests()
        {
            ApiServer.EnsureStarted();
        }

        /// <summary>What the API stand-in keeps under this state name (read-only stand-in endpoint).</summary>
        internal static JObject Stored(string stateName)
        {
            using (var client = new HttpClient())
            {
                return JObject.Parse(client.GetStringAsync(ApiServer.BaseUrl + "/stand-in/state/" + stateName).Result);
            }
        }

        /// <summary>The outcome line of a pane's DisplaySyncResultControl.</summary>
        internal static string SyncResultText(Form pane)
        {
            return ExcelAddin.FieldOf<Label>(ExcelAddin.FieldOf<DisplaySyncResultControl>(pane, "syncResult"), "resultLabel").Text;
        }

        /// <summary>Connects, opens the Other Tables pane and chooses project 101, the date and the data type.</summary>
        private static SyncOtherTablesTaskPane OpenPane(ExcelAddin addin, DateTime asAtDate, DataType dataType)
        {
            // Stored user data is cleared first, so an earlier test's token or licence choice does
            // not carry over.
            ExcelAddin.ClearUserData();
            addin.Connect("test.user@example.com", "Password1!");
            addin.WaitFor(() => addin.ConnectionLabel == "Connected");
            addin.Get<ADXRibbonButton>("syncOtherTablesButton").PerformClick();
            var pane = addin.Pane<SyncOtherTablesTaskPane>("syncOtherTablesTaskPane");
            var projects = ExcelAddin.FieldOf<ComboBox>(pane, "projectComboBox");
            addin.WaitFor(() => projects.Items.Count > 0);
            // Single throws if project 101 is missing from the seed list or appears twice.
            projects.SelectedItem = projects.Items.Cast<BasicReferenceModel<int>>().Single(p => p.Id == 101);
            ExcelAddin.FieldOf<DateTimePicker>(pane, "asAtDatePicker").Value = asAtDate;
            // The cast assumes the combo box lists data types in DataType's order. Reordering
            // either one breaks this.
            ExcelAddin.FieldOf<ComboBox>(pane, "dataTypeComboBox").SelectedIndex = (int)dataType;
            return pane;
        }

        [Fact]
        public void SyncNow_SendsTheSelectedCellsAsConsultantInspectionActions()
        {
            using (var addin = new ExcelAddin(ExcelAddin.WriteSheet("[\"\", \"Open\", \"Closed\"]", "[\"Civil\", 3, 1]", "[\"Elec\", 0, 4]")))
            {
                var pane = OpenPane(addin, new DateTime(2024, 5, 1), DataType.ConsultantInspectionActions);
                addin.Select("A1:C3");

                ExcelAddin.FieldOf<Button>(pane, "syncNowButton").PerformClick();
                addin.WaitFor(() => SyncResultText(pane) == "Sync completed successfully.");

                // Stored entries are keyed as project id and as-at date, e.g. 101 and 1 May 2024
                // give "101/2024-05-01".
                var stored = Stored("excel-consultant-inspections")["Actions"]["101/2024-05-01"];
                // The blank corner cell is left out. B1:C1 become column headers, A2:A3 row
                // headers, and B2:C3 the 2 × 2 matrix.
                Assert.Equal(new[] { "Open", "Closed" }, stored["ColumnHeaders"].ToObject<string[]>());
                Assert.Equal(new[] { "Civil", "Elec" }, stored["RowHeaders"].ToObject<string[]>());
                Assert.Equal(new[] { new[] { 3, 1 }, new[] { 0, 4 } }, stored["CellMatrix"].ToObject<int[][]>());
            }
        }

        [Fact]
        public void SyncNow_SendsTheSelectedCellsAsSiteReports_OneMatrixRowPerDataRow()
        {
            using (var addin = new ExcelAddin(ExcelAddin.WriteSheet("[\"Week\", \"Issued\", \"Closed\"]", "[null, 5, 2]", "[null, 6, 1]")))
            {
                var pane = OpenPane(addin, new DateTime(2024, 5, 2), DataType.ConsultantInspectionSiteReports);
                addin.Select("A1:C3");

                ExcelAddin.FieldOf<Button>(pane, "syncNowButton").PerformClick();
                addin.WaitFor(() => SyncResultText(pane) == "Sync completed successfully.");

                // For site reports the first column is not used: "Week" is dropped and each data
                // row becomes one matrix row.
                var stored = Stored("excel-consultant-inspections")["SiteReports"]["101/2024-05-02"];
                Assert.Equal(new[] { "Issued", "Closed" }, stored["ColumnHeaders"].ToObject<string[]>());
                Assert.Equal(new[] { new[] { 5, 2 }, new[] { 6, 1 } }, stored["CellMatrix"].ToObject<int[][]>());
            }
        }

        /// <summary>
        /// A single cell has no headers at all. In A1:C3 the header B1 is the number 7, reported by
        /// its absolute address.
        /// </summary>
        [Theory]
        [InlineData("B2", "Please include column and row headers in your selection.")]
        [InlineData("A1:C3", "Invalid header for Consultant Inspection Actions. $B$1")]
        public void SyncNow_RefusesASelectionWithoutTextHeaders_AndSendsNothing(string selection, string message)
        {
            using (var addin = new ExcelAddin(ExcelAddin.WriteSheet("[\"\", 7, \"Closed\"]", "[\"Civil\", 3, 1]", "[\"Elec\", 0, 4]")))
            {
                var pane = OpenPane(addin, new DateTime(2024, 5, 3), DataType.ConsultantInspectionActions);
                addin.Select(selection);

                ExcelAddin.FieldOf<Button>(pane, "syncNowButton").PerformClick();
                // The refusal comes as a message box, so the test waits for that instead of a sync
                // result.
                addin.WaitFor(() => addin.Messages.Count == 1);

                Assert.Equal(message, addin.Messages[0]);
                // A missing key reads as null in a JObject, so this shows nothing was stored for
                // this project and date.
                Assert.Null(Stored("excel-consultant-inspections")["Actions"]["101/2024-05-03"]);
            }
        }
    }
}
