/*
 * Drives the Excel add-in's Risks & Opportunities task pane from start to finish. Each test writes
 * a workbook and opens the pane through OpenPane, which signs in and picks a project. ChooseType
 * then marks the sheet, and the test adjusts column mappings before it saves, previews or syncs.
 * Helpers reach pane controls by their private field names through ExcelAddin.FieldOf, and
 * StoredRisks reads back what the server kept. ChooseType must follow OpenPane, because the column
 * combo boxes only appear once the sheet has a type. SyncNow answers the confirmation, and a
 * non-empty result text tells when the sync has ended.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using Syvetia.MSExcel.Enums;
using Syvetia.MSExcel.Models;
using Syvetia.Office.Common.API;
using Syvetia.Tests.Shared;
using Xunit;

namespace MivoRo.Tests
{
    /// <summary>The Risks & Opportunities pane: configure a sheet, preview, sync; its configuration kept in the workbook.</summary>
    public class RisksAndOpportunitiesTests
    {
        /// <summary>
        /// Header row for the sheet-writing tests. It has seven columns, so column 7 is Cause,
        /// which the first test maps by hand with MapColumn.
        /// </summary>
        private const string RisksHeader = "[\"ID\", \"Description\", \"Likelihood\", \"Impact\", \"Status\", \"Expected\", \"Cause\"]";

        public RisksAndOpportunitiesTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test in the
            // class.
            ApiServer.EnsureStarted();
        }

        /// <summary>Connects, opens the pane with the ribbon button and chooses the project and the as-at date.</summary>
        private static SyncRisksAndOpportunitiesTaskPane OpenPane(ExcelAddin addin, int projectId)
        {
            // Starts from no stored user data, so the connect below signs in afresh instead of
            // reusing what an earlier test left.
            ExcelAddin.ClearUserData();
            addin.Connect("test.user@example.com", "Password1!");
            // WaitFor polls until the ribbon label reads Connected, so the pane is opened against
            // a connected add-in.
            addin.WaitFor(() => addin.ConnectionLabel == "Connected");
            addin.Get<ADXRibbonButton>("rAndOButton").PerformClick();
            var pane = addin.Pane<SyncRisksAndOpportunitiesTaskPane>("syncRisksAndOpportunitiesTaskPane");
            Assert.True(pane.Visible);
            var projects = ExcelAddin.FieldOf<ComboBox>(pane, "projectComboBox");
            // The project list fills later; selecting before it has items would make Single throw.
            addin.WaitFor(() => projects.Items.Count > 0);
            // Single needs exactly one entry with this id, so a missing or repeated project fails
            // the test here.
            projects.SelectedItem = projects.Items.Cast<BasicReferenceModel<int>>().Single(p => p.Id == projectId);
            // A fixed as-at date keeps the sync input the same on every run.
            ExcelAddin.FieldOf<DateTimePicker>(pane, "asAtDatePicker").Value = new DateTime(2024, 6, 1);
            return pane;
        }

        /// <summary>Marks the active sheet as Risks or Opportunities and waits for its column list.</summary>
        private static void ChooseType(ExcelAddin addin, SyncRisksAndOpportunitiesTaskPane pane, RiskOrOpportunityType type)
        {
            // The cast relies on the combo box listing the types at the indexes of the
            // RiskOrOpportunityType values.
            ExcelAddin.FieldOf<ComboBox>(pane, "dataTypeComboBox").SelectedIndex = (int)type;
            // A non-null field name means column 1's combo box exists and has a selection, which
            // marks the type's column list as built.
            addin.WaitFor(() => ColumnField(pane, 1) != null);
        }

        private static ComboBox ColumnComboBox(SyncRisksAndOpportunitiesTaskPane pane, int column)
        {
            // Each mapping combo box carries its one-based sheet column in Tag. SingleOrDefault
            // gives null when no box has that column and throws if two do.
            return ExcelAddin.FieldOf<TableLayoutPanel>(pane, "columnMappingLayoutPanel").Controls.OfType<ComboBox>().SingleOrDefault(c => (int)c.Tag == column);
        }

        /// <summary>The field a column is mapped to ("" when none), or null when the column is not listed.</summary>
        private static string ColumnField(SyncRisksAndOpportunitiesTaskPane pane, int column)
        {
            // The as-cast also turns a selection that is not a DataField into null.
            return (ColumnComboBox(pane, column)?.SelectedItem as DataField)?.FieldName;
        }

        private static void MapColumn(SyncRisksAndOpportunitiesTaskPane pane, int column, string fieldName)
        {
            var comboBox = ColumnComboBox(pane, column);
            // Single throws unless exactly one listed field carries the name, so a misspelt field
            // fails the test at once.
            comboBox.SelectedItem = comboBox.Items.Cast<DataField>().Single(f => f.FieldName == fieldName);
        }

        private static void Click(SyncRisksAndOpportunitiesTaskPane pane, string buttonName)
        {
            // PerformClick runs the button's Click handlers directly, with no visible form needed.
            ExcelAddin.FieldOf<Button>(pane, buttonName).PerformClick();
        }

        /// <summary>Clicks Sync Now, answers Yes to the confirmation and waits for the outcome.</summary>
        private static void SyncNow(ExcelAddin addin, SyncRisksAndOpportunitiesTaskPane pane)
        {
            // The answer is set only around the click, so the confirmation gets Yes and any later
            // dialog gets Cancel.
            addin.MessageBoxAnswer = DialogResult.Yes;
            Click(pane, "syncNowButton");
            addin.MessageBoxAnswer = DialogResult.Cancel;
            // A non-empty result text marks the end of the sync; callers then check which text it
            // holds.
            addin.WaitFor(() => OtherTablesSyncTests.SyncResultText(pane) != "");
        }

        private static JArray StoredRisks(int projectId)
        {
            // Stored rows are grouped by project id, written as a string key, under the
            // excel-risks-opportunities entry.
            return (JArray)OtherTablesSyncTests.Stored("excel-risks-opportunities")["Projects"][projectId.ToString()];
        }

        [Fact]
        public void Sync_OfAConfiguredRisksSheet_StoresItsRows_SkipsRowsWithoutAnId_AndUpdatesOnTheNextSync()
        {
            // Three data rows: R-1 with full labels, a row with no ID, and R-3 with numbered
            // labels and an empty Expected value.
            var path = ExcelAddin.WriteSheet(RisksHeader,
                "[\"R-1\", \"Crane failure\", \"Almost Certain\", \"Major\", \"Open\", 1500.5, \"Wind\"]",
                "[null, \"Flooding\", \"Rare\", \"Minor\", \"Open\", 200, \"Rain\"]",
                "[\"R-3\", \"Late steel\", \"2 - Unlikely\", \"Moderate\", \"1 - Open\", null, \"Supplier\"]");
            using (var addin = new ExcelAddin(path))
            {
                var pane = OpenPane(addin, 102);
                ChooseType(addin, pane, RiskOrOpportunityType.Risk);
                // Choosing the type writes it into the sheet's first custom property, so the
                // workbook records the sheet's role.
                Assert.Equal("Risk", ((Worksheet)addin.Excel.ActiveSheet).CustomProperties[1].Value);
                // Column 1 comes mapped to VendorCode without any MapColumn call; Cause in column
                // 7 has to be mapped by hand.
                Assert.Equal("VendorCode", ColumnField(pane, 1));
                MapColumn(pane, 7, "Cause");
                Click(pane, "saveConfigurationButton");

                Click(pane, "previewButton");
                var preview = ExcelAddin.FieldOf<TextBox>(pane, "previewTextBox").Text;
                // The preview shows the VendorCode value under the Unique ID label.
                Assert.Contains("Unique ID: R-1", preview);
                Assert.Contains("Cause: Wind", preview);

                SyncNow(addin, pane);
                // Exactly one dialog appeared, the confirmation that SyncNow answered with Yes.
                Assert.StartsWith("Please review and confirm", addin.Messages.Single());
                Assert.Equal("Sync completed successfully.", OtherTablesSyncTests.SyncResultText(pane));
                var stored = StoredRisks(102);
                // The row without an ID is skipped, so Flooding never reaches the server.
                Assert.DoesNotContain(stored, r => (string)r["Description"] == "Flooding");
                var crane = stored.Single(r => (string)r["VendorCode"] == "R-1");
                // Sheet labels become API values: Almost Certain gives almostCertain, Major gives
                // significant, Open gives active, and 1500.5 is kept as a decimal.
                Assert.Equal(new object[] { "almostCertain", "significant", "active", 1500.5m, "Wind" },
                    new object[] { (string)crane["Likelihood"], (string)crane["Impact"], (string)crane["AcceptedStatus"], (decimal)crane["ExpectedValue"], (string)crane["Cause"] });
                var steel = stored.Single(r => (string)r["VendorCode"] == "R-3");
                // Numbered labels are read as well: 2 - Unlikely gives unlikely and 1 - Open gives
                // active.
                Assert.Equal(new[] { "unlikely", "active" }, new[] { (string)steel["Likelihood"], (string)steel["AcceptedStatus"] });

                ((Worksheet)addin.Excel.ActiveSheet).get_Range("B2").Value2 = "Crane collapse";
                // After B2 is edited, a second sync updates the R-1 record matched by its ID
                // instead of adding another, as Single confirms.
                SyncNow(addin, pane);
                Assert.Equal("Crane collapse", (string)StoredRisks(102).Single(r => (string)r["VendorCode"] == "R-1")["Description"]);
            }
        }

        [Fact]
        public void Sync_WithTheUniqueIdOptionOn_WritesAGeneratedIdIntoTheSheet_AndReusesItOnTheNextSync()
        {
            // Row 2 has no ID and row 3 has R-2.
            using (var addin = new ExcelAddin(ExcelAddin.WriteSheet(RisksHeader, "[null, \"Scope creep\"]", "[\"R-2\", \"Early handover\"]")))
            {
                var pane = OpenPane(addin, 103);
                ChooseType(addin, pane, RiskOrOpportunityType.Risk);
                ExcelAddin.FieldOf<CheckBox>(pane, "manageUniqueIdCheckBox").Checked = true;

                SyncNow(addin, pane);
                var generatedId = ((Worksheet)addin.Excel.ActiveSheet).get_Range("A2").Value2 as string;
                // The row without an ID gets a generated ID written back into cell A2, while R-2
                // keeps its own.
                Assert.Matches("^[0-9a-f]{32}$", generatedId);
                Assert.Contains("R-2", StoredRisks(103).Select(r => (string)r["VendorCode"]));

                SyncNow(addin, pane);
                // The second sync keeps the written ID instead of generating a new one, and only
                // one stored record carries it.
                Assert.Equal(generatedId, ((Worksheet)addin.Excel.ActiveSheet).get_Range("A2").Value2);
                Assert.Single(StoredRisks(103), r => (string)r["VendorCode"] == generatedId);
            }
        }

        [Fact]
        public void Sync_WithTheUniqueIdListedWithoutAColumn_IsRefused()
        {
            using (var addin = new ExcelAddin(ExcelAddin.WriteSheet(RisksHeader, "[null, \"Scope creep\"]")))
            {
                var pane = OpenPane(addin, 103);
                ChooseType(addin, pane, RiskOrOpportunityType.Risk);
                ExcelAddin.FieldOf<CheckBox>(pane, "manageUniqueIdCheckBox").Checked = true;
                // Setting ColumnIndex to null in the pane's private configuration unmaps the
                // unique ID without going through the combo boxes.
                ExcelAddin.FieldOf<ExcelWorksheetConfiguration>(pane, "_configuration").Fields.Single(f => f.FieldName == "VendorCode").ColumnIndex = null;

                // The button is clicked directly rather than through SyncNow, because the refusal
                // is the only dialog and no sync result follows.
                Click(pane, "syncNowButton");
                Assert.Equal("The Description and Unique ID fields must be mapped to columns to continue.", addin.Messages.Single());
            }
        }

        [Fact]
        public void OpportunitiesOnAnotherSheet_KeepTheirOwnConfiguration_AfterSaveAndReopen()
        {
            // The Risks sheet has its ID in column A. The Opportunities sheet has its ID in column
            // B behind a Notes column, so the default mapping cannot fit it.
            var path = ExcelAddin.WriteWorkbook("{ \"Sheets\": [ { \"Name\": \"Risks\", \"Rows\": [ [\"ID\", \"Description\"], [\"R-1\", \"Crane\"] ] },"
                + " { \"Name\": \"Opportunities\", \"Rows\": [ [\"Notes\", \"ID\", \"Description\"], [\"x\", \"O-1\", \"Early handover\"] ] } ] }");
            using (var addin = new ExcelAddin(path))
            {
                var pane = OpenPane(addin, 102);
                ChooseType(addin, pane, RiskOrOpportunityType.Risk);
                Click(pane, "saveConfigurationButton");

                var opportunities = (Worksheet)addin.Workbook.Worksheets["Opportunities"];
                opportunities.Activate();
                // The pane reacts to the SheetActivate event, which the test raises itself after
                // switching sheets.
                addin.Events.RaiseSheetActivate(opportunities);
                // Column 1 reporting null shows the pane has dropped the Risks mapping for the new
                // sheet.
                addin.WaitFor(() => ColumnField(pane, 1) == null);
                ChooseType(addin, pane, RiskOrOpportunityType.Opportunity);
                MapColumn(pane, 2, "VendorCode");
                MapColumn(pane, 3, "Description");
                // The unique-ID option is turned off here so the reopen can show it was kept per
                // sheet.
                ExcelAddin.FieldOf<CheckBox>(pane, "manageUniqueIdCheckBox").Checked = false;
                Click(pane, "saveConfigurationButton");
                // Saving the workbook keeps each sheet's configuration for the second ExcelAddin
                // to read.
                addin.Workbook.Save();
            }

            using (var addin = new ExcelAddin(path))
            {
                var pane = OpenPane(addin, 102);
                // On reopen, the Opportunities sheet's three-column mapping loads without any
                // choice being made.
                addin.WaitFor(() => ColumnField(pane, 3) != null);
                Assert.Equal("Opportunities", ExcelAddin.FieldOf<ComboBox>(pane, "dataTypeComboBox").Text);
                // Notes stays unmapped and shows as an empty field name.
                Assert.Equal(new[] { "", "VendorCode", "Description" }, new[] { ColumnField(pane, 1), ColumnField(pane, 2), ColumnField(pane, 3) });
                Assert.False(ExcelAddin.FieldOf<CheckBox>(pane, "manageUniqueIdCheckBox").Checked);

                var risks = (Worksheet)addin.Workbook.Worksheets["Risks"];
                risks.Activate();
                addin.Events.RaiseSheetActivate(risks);
                // Risks has only two columns, so column 3 disappearing marks the switch.
                addin.WaitFor(() => ColumnField(pane, 3) == null);
                Assert.Equal("Risks", ExcelAddin.FieldOf<ComboBox>(pane, "dataTypeComboBox").Text);
                Assert.Equal(new[] { "VendorCode", "Description" }, new[] { ColumnField(pane, 1), ColumnField(pane, 2) });
            }
        }

        [Fact]
        public void EditingAConfiguredSheet_WarnsOnlyWhenItsColumnCountChanges()
        {
            // A configured two-column sheet, the starting count the warning is measured against.
            using (var addin = new ExcelAddin(ExcelAddin.WriteSheet("[\"ID\", \"Description\"]", "[\"R-1\", \"Crane\"]")))
            {
                var pane = OpenPane(addin, 102);
                ChooseType(addin, pane, RiskOrOpportunityType.Risk);
                Click(pane, "saveConfigurationButton");
                var sheet = (Worksheet)addin.Excel.ActiveSheet;

                var cell = sheet.get_Range("B2");
                cell.Value2 = "Crane collapse";
                // The test raises SheetChange itself after each write, since the add-in reacts to
                // that event.
                addin.Events.RaiseSheetChange(sheet, cell);
                // Pump gives any warning 300 ms to appear. None should, because editing a value
                // keeps the count at two columns.
                addin.Pump(300);
                Assert.Null(Balloon());

                cell = sheet.get_Range("C1");
                // A header in C1 makes three columns, which must bring up the warning balloon.
                cell.Value2 = "Cause";
                addin.Events.RaiseSheetChange(sheet, cell);
                addin.WaitFor(() => Balloon() != null);
                var balloon = Balloon();
                Assert.StartsWith("A Risks & Opportunities sync with Syvetia is configured for this worksheet.", balloon.Text);

                // The warning leaves its tray icon behind: remove it, so no later test sees its balloon.
                var iconWindow = Control.FromHandle((IntPtr)balloon.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(balloon));
                ((NotifyIcon)iconWindow.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(iconWindow)).Dispose();
            }
        }

        /// <summary>The tray balloon a NotifyIcon shows (a form of its own under Mono), or null.</summary>
        private static Form Balloon()
        {
            // The form is matched by type name, not by type, and FirstOrDefault gives null when no
            // balloon is open.
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "BalloonWindow");
        }
    }
}
