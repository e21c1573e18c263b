using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using MivoRo.Infrastructure;
using Syvetia.MSExcel.Data;
using Syvetia.MSExcel.Enums;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Data;
using Syvetia.Tests.Shared;
using Xunit;

namespace MivoRo.Tests
{
    /// <summary>The ribbon's connection jobs and the Other Tables pane, against the API stand-in and its seed users.</summary>
    public class ConnectionTests
    {
        public ConnectionTests()
        {
            // This runs before every test, since xUnit makes a new instance for each one.
            ApiServer.EnsureStarted();
        }

        private static ExcelAddin StartConnected(string email = "test.user@example.com", string password = "Password1!")
        {
            // Each argument is one sheet row as a JSON array. Row 1 holds the column headers, and
            // its first cell is blank above the row headers.
            var addin = new ExcelAddin(ExcelAddin.WriteSheet("[\"\", \"Open\", \"Closed\"]", "[\"Civil\", 3, 1]", "[\"Elec\", 0, 4]"));
            // Stored user data is cleared first, so a token or licence override left by an earlier
            // test is not reused.
            ExcelAddin.ClearUserData();
            addin.Connect(email, password);
            return addin;
        }

        [Fact]
        public void Connect_SignsInThroughTheLoginForm_AndShowsTheSyncOptionsAndAdminGroups()
        {
            using (var addin = StartConnected())
            {
                // Signing in finishes asynchronously, and the label is the signal.
                addin.WaitFor(() => addin.ConnectionLabel == "Connected");
                Assert.False(addin.Get<ADXRibbonButton>("ConnectToSyvetiaButton").Visible);
                Assert.True(addin.Get<ADXRibbonButton>("DisconnectFromSyvetiaButton").Visible);
                Assert.True(addin.Get<ADXRibbonGroup>("syncOptionsRibbonGroup").Visible);
                Assert.True(addin.Get<ADXRibbonGroup>("AdminRibbonGroup").Visible);
            }
        }

        [Fact]
        public void Connect_WithAWrongPassword_StaysDisconnected()
        {
            using (var addin = StartConnected(password: "wrong"))
            {
                // A failed sign-in changes nothing to wait for. Messages are pumped for 500 ms,
                // then the test checks that the state stayed the same.
                addin.Pump(500);
                Assert.Equal("Disconnected", addin.ConnectionLabel);
                Assert.True(addin.Get<ADXRibbonButton>("ConnectToSyvetiaButton").Enabled);
                Assert.False(addin.Get<ADXRibbonGroup>("syncOptionsRibbonGroup").Visible);
                // A refused sign-in must leave no access token stored.
                Assert.Null(ServiceLocator.Resolve<IUserDataManager>().GetUserData().ApiAccessToken);
            }
        }

        [Fact]
        public void Disconnect_HidesTheGroupsAndPanes()
        {
            using (var addin = StartConnected())
            {
                addin.WaitFor(() => addin.ConnectionLabel == "Connected");
                addin.Get<ADXRibbonButton>("syncOtherTablesButton").PerformClick();
                var pane = addin.Pane<SyncOtherTablesTaskPane>("syncOtherTablesTaskPane");
                Assert.True(pane.Visible);

                addin.Get<ADXRibbonButton>("DisconnectFromSyvetiaButton").PerformClick();
                addin.WaitFor(() => addin.ConnectionLabel == "Disconnected");
                Assert.True(addin.Get<ADXRibbonButton>("ConnectToSyvetiaButton").Visible);
                Assert.False(addin.Get<ADXRibbonButton>("DisconnectFromSyvetiaButton").Visible);
                Assert.False(addin.Get<ADXRibbonGroup>("syncOptionsRibbonGroup").Visible);
                Assert.False(addin.Get<ADXRibbonGroup>("AdminRibbonGroup").Visible);
                // Disconnecting must also hide a pane that is already open.
                Assert.False(pane.Visible);
            }
        }

        [Fact]
        public void LicenceDropDown_ListsTheUsersLicences_AndChoosingOneReloadsItsData()
        {
            using (var addin = StartConnected())
            {
                var licences = addin.Get<ADXRibbonDropDown>("licenceDropDown");
                // The seed user holds two licences, and they load after connecting.
                addin.WaitFor(() => licences.Items.Count == 2);
                Assert.Equal(new[] { "Northgate Construction", "Harbourside Developments" }, licences.Items.Select(i => i.Caption));
                // The first licence, id "1", is the one selected after sign-in.
                Assert.Equal("1", licences.SelectedItemId);

                var dataManager = ServiceLocator.Resolve<ISyvetiaDataManager>();
                var projects = new List<string>();
                string company = null;
                // Each change replaces these locals. The wait below passes once the data for
                // licence 1 has been delivered.
                dataManager.RegisterForProjectDataChange(list => projects = list.Select(p => p.Name).ToList());
                dataManager.RegisterForLicenceDataChange(data => company = data.LicenceCompany?.Name);
                addin.WaitFor(() => projects.Contains("Riverside Apartments") && company == "Northgate Construction Ltd");

                // The dropdown is driven by item id, not by caption.
                licences.PerformAction("2");
                addin.WaitFor(() => projects.Contains("Dockside Warehouse") && company == "Harbourside Developments Ltd");
                // The choice is kept in user data as the licence override.
                Assert.Equal(2, ServiceLocator.Resolve<IUserDataManager>().GetUserData().LicenceIdOverride);
                // The project list is replaced on a licence change, not merged.
                Assert.DoesNotContain("Riverside Apartments", projects);
                // The configuration reloads beside the projects and the company; until then the cached one is licence 1's.
                addin.WaitFor(() => dataManager.GetConfigurationDataForLicence().Result.All(c => c.Type == ExcelWorksheetType.Opportunities));
                var configuration = dataManager.GetConfigurationDataForLicence().Result;
                Assert.Equal(ExcelWorksheetType.Opportunities, Assert.Single(configuration).Type);
            }
        }

        [Fact]
        public void OtherTablesButton_TogglesItsPane_WhichListsTheProjectsAndShowsTheSelectedCells()
        {
            using (var addin = StartConnected())
            {
                addin.WaitFor(() => addin.ConnectionLabel == "Connected");
                var button = addin.Get<ADXRibbonButton>("syncOtherTablesButton");
                var pane = addin.Pane<SyncOtherTablesTaskPane>("syncOtherTablesTaskPane");
                // The selection is made before the pane opens, so the label must show it from the
                // start.
                addin.Select("A1:C3");

                button.PerformClick();
                Assert.True(pane.Visible);
                var selected = ExcelAddin.FieldOf<Label>(pane, "selectedRangeDetailsLabel");
                Assert.Equal("A1:C3", selected.Text);
                var projects = ExcelAddin.FieldOf<ComboBox>(pane, "projectComboBox");
                // The project list fills asynchronously after the pane opens.
                addin.WaitFor(() => projects.Items.Count > 0);
                Assert.Contains("Riverside Apartments", projects.Items.Cast<BasicReferenceModel<int>>().Select(p => p.Name));

                // While the pane is open, the label follows later selection changes.
                addin.Select("B2");
                Assert.Equal("B2", selected.Text);

                // The same button hides the pane again.
                button.PerformClick();
                Assert.False(pane.Visible);
            }
        }
    }
}
