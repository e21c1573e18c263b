using System.Linq;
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
    }
}
