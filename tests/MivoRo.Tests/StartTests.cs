/*
 * Checks that starting the Excel add-in shows the AddinModule assembly version as
 * major.minor.build, registers the running Excel application in its Unity container, and starts
 * disconnected.
 */
using Syvetia.MSExcel;
using Unity;
using Xunit;

namespace MivoRo.Tests
{
    public class StartTests
    {
        [Fact]
        public void AddinInitialize_BuildsTheContainerAndShowsTheVersion()
        {
            using (var addin = new ExcelAddin(ExcelAddin.WriteSheet("[\"A\"]")))
            {
                var version = typeof(AddinModule).Assembly.GetName().Version;
                Assert.Equal($"Version {version.Major}.{version.Minor}.{version.Build}", addin.Get<AddinExpress.MSO.ADXRibbonLabel>("versionLabel").Caption);
                Assert.Same(addin.Excel, addin.Module.UnityContainer.Resolve<IApplicationFactory>().GetApplication());
                Assert.Equal("Disconnected", addin.ConnectionLabel);
            }
        }
    }
}
