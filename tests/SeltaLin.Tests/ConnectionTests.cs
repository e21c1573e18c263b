/*
 * Exercises the MS Project add-in's start, connect, licence switch and disconnect, and its log
 * view, through ProjectAddin. ProjectAddin clicks ribbon controls by field name and records every
 * dialog. Each test clears stored user data before creating the add-in, so Connect goes through a
 * fresh sign-in.
 */
using System.Linq;
using AddinExpress.MSO;
using Syvetia.Tests.Shared;
using Xunit;

namespace SeltaLin.Tests
{
    /// <summary>The add-in's start and its Connection and Info jobs, against the API stand-in and its seed users.</summary>
    public class ConnectionTests
    {
        public ConnectionTests()
        {
            ApiServer.EnsureStarted();
        }

        [Fact]
        public void Connect_FillsTheProjectsAndLicences_LicenceChoiceReloadsProjects_AndDisconnectResets()
        {
            ProjectAddin.ClearUserData();
            using (var addin = new ProjectAddin(ProjectAddin.WritePlan()))
            {
                Assert.StartsWith("Version ", addin.Get<ADXRibbonLabel>("versionLabel").Caption);
                Assert.Equal("Please connect to Syvetia", addin.StatusLabel);

                addin.Connect();
                var projects = addin.Get<ADXRibbonDropDown>("projectSelector");
                var licences = addin.Get<ADXRibbonDropDown>("licenceDropDown");
                // Connecting fills the project list, shows the advanced group and sets the status
                // label, and each can lag, so all three are awaited together.
                addin.WaitFor(() => projects.Items.Count > 0 && addin.Get<ADXRibbonGroup>("advancedRibbonGroup").Visible && addin.StatusLabel == "Please select a project");
                Assert.True(projects.Enabled);
                Assert.Contains(projects.Items, x => x.Caption == "Riverside Apartments");
                Assert.Equal(new[] { "Northgate Construction", "Harbourside Developments" }, licences.Items.Select(x => x.Caption));
                // The licence with id "1" is selected right after connecting.
                Assert.Equal("1", licences.SelectedItemId);

                // Choosing licence 2 reloads the project list for that licence, which drops
                // Riverside Apartments.
                licences.PerformAction("2");
                addin.WaitFor(() => projects.Items.Any(x => x.Caption == "Quayside Hotel"));
                Assert.DoesNotContain(projects.Items, x => x.Caption == "Riverside Apartments");

                addin.Get<ADXRibbonButton>("DisconnectFromSyvetiaButton").PerformClick();
                addin.WaitFor(() => addin.ConnectionLabel == "Disconnected");
                Assert.Equal("Please connect to Syvetia", addin.StatusLabel);
                Assert.True(addin.Get<ADXRibbonButton>("ConnectToSyvetiaButton").Visible);
                Assert.False(projects.Enabled);
                Assert.False(addin.Get<ADXRibbonGroup>("advancedRibbonGroup").Visible);
                // No dialog appeared during connect, licence change or disconnect.
                Assert.Empty(addin.Messages);
            }
        }

        [Fact]
        public void ViewLog_ListsTheLoggedErrors()
        {
            // Inserts a SyvetiaData document property naming project 201 ahead of the Title key.
            // The plan therefore opens already linked to a project the server reports as not
            // found.
            var plan = ProjectAddin.WritePlan(ProjectAddin.SamplePlan.Replace("\"Title\"", "\"DocumentProperties\": { \"SyvetiaData\": \"{\\\"ProjectId\\\":201,\\\"ProjectName\\\":\\\"Dockside Warehouse\\\"}\" }, \"Title\""));
            ProjectAddin.ClearUserData();
            using (var addin = new ProjectAddin(plan))
            {
                addin.Connect();
                // Opening the linked plan leads, once connected, to a dialog naming its project.
                addin.WaitFor(() => addin.Messages.Any(x => x.Contains("Dockside Warehouse")));

                addin.Get<ADXRibbonButton>("uxViewLog").PerformClick();
                addin.WaitFor(() => addin.Messages.Any(x => x.Contains("Add In Started")));
                // The last message is the log view's text, which must hold the failed
                // supporting-data fetch.
                Assert.Contains("Error getting Supporting Data from SyvetiaProject 201 not found", addin.Messages.Last());
            }
        }
    }
}
