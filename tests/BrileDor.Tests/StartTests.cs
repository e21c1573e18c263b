using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.MSO;
using BrileDor.Infrastructure;
using Syvetia.Office.Common.Data;
using Syvetia.Tests.Shared;
using Xunit;

namespace BrileDor.Tests
{
    /// <summary>Starting the add-in on a document and the ribbon's connection jobs, against the API stand-in's seed users.</summary>
    public class StartTests
    {
        public StartTests()
        {
            ApiServer.EnsureStarted();
        }

        [Fact]
        public void Connect_ShowsTheReportGroupsAndLicences_AndDisconnectHidesThem()
        {
            using (var addin = new WordAddin(WordAddin.WriteDocument("Monthly report")))
            {
                Assert.False(addin.Get<ADXRibbonGroup>("syvetiaReportsRibbonGroup").Visible);

                addin.Connect();
                Assert.Equal("Connected", addin.Get<ADXRibbonLabel>("connectionStatus").Caption);
                Assert.True(addin.Get<ADXRibbonGroup>("syvetiaReportsRibbonGroup").Visible);
                Assert.True(addin.Get<ADXRibbonGroup>("SettingsRibbonGroup").Visible);
                Assert.True(addin.Get<ADXRibbonGroup>("AdminRibbonGroup").Visible);
                Assert.Equal("All Projects", addin.Get<ADXRibbonLabel>("selectedProjectLabel").Caption);

                // the test user holds two licences: the drop-down lists them, the primary one chosen
                var licences = addin.Get<ADXRibbonDropDown>("licenceDropDown");
                Assert.True(licences.Visible);
                Assert.Equal(new[] { "Northgate Construction", "Harbourside Developments" }, licences.Items.Select(item => item.Caption));
                Assert.Equal("1", licences.SelectedItemId);
                licences.PerformAction("2");
                addin.Pump(300);
                Assert.Equal(2, ServiceLocator.Resolve<IUserDataManager>().GetUserData().LicenceIdOverride);

                addin.Click("DisconnectFromSyvetiaButton");
                Assert.Equal("Disconnected", addin.Get<ADXRibbonLabel>("connectionStatus").Caption);
                Assert.True(addin.Get<ADXRibbonButton>("ConnectToSyvetiaButton").Visible);
                Assert.False(addin.Get<ADXRibbonGroup>("syvetiaReportsRibbonGroup").Visible);
                Assert.False(addin.Get<ADXRibbonGroup>("SettingsRibbonGroup").Visible);
                Assert.False(addin.Get<ADXRibbonGroup>("AdminRibbonGroup").Visible);
                Assert.Empty(addin.Messages);
            }
        }

        [Fact]
        public void Connect_SelectsEveryProjectTheReportHolds_AndKeepsThemAll()
        {
            using (var addin = new WordAddin(WordAddin.WriteDocument("Monthly report")))
            {
                addin.Data.ProjectIds = new List<int> { 101, 102 };
                addin.Connect();
                Assert.Equal(new[] { 101, 102 }, addin.Data.ProjectIds.OrderBy(id => id));
                Assert.Equal(2, WordAddin.FieldOf<ListBox>(addin.Pane<ProjectSelectorTaskPane>("projectSelectorTaskPane"), "projectList").SelectedItems.Count);
            }
        }

        [Fact]
        public void Connect_ToAReportWhoseDataIsMissing_ShowsTheGroupsWithNoDates()
        {
            var file = WordAddin.WriteDocument("Monthly report");
            File.WriteAllText(file, File.ReadAllText(file).Replace("</document>", "<property name=\"SyvetiaReport\" type=\"boolean\">true</property></document>"));
            using (var addin = new WordAddin(file))
            {
                // Connect as WordAddin.Connect does, without waiting for the data loads that need the report's data.
                WordAddin.ClearUserData();
                typeof(WordAddin).GetField("_signIn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(addin, ("test.user@example.com", "Password1!"));
                addin.Click("ConnectToSyvetiaButton");
                addin.WaitFor(() => addin.Get<ADXRibbonLabel>("connectionStatus").Caption == "Connected");
                addin.Pump(300);
                Assert.Equal("Dates: Not Set", addin.Get<ADXRibbonLabel>("selectedDatesLabel").Caption);
                Assert.True(addin.Get<ADXRibbonGroup>("AdminRibbonGroup").Visible);
            }
        }
    }
}
