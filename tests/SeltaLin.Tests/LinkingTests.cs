/*
 * Drives the Syvetia Sync ribbon group of the MS Project add-in: linking a plan to a project, the
 * program type drop-down and Always Sync On Save. The link and settings live in the plan's
 * SyvetiaData document property, read back through StoredData. Linking also names custom text
 * fields and fills their value lists. Each test clears user data, connects and links, then waits
 * for status labels, which change after the actions that cause them.
 */
using System.Linq;
using AddinExpress.MSO;
using Syvetia.MsProject.Enums;
using Syvetia.Office.Common.Data;
using Syvetia.Tests.Shared;
using Xunit;

namespace SeltaLin.Tests
{
    /// <summary>The Syvetia Sync group: linking the plan to a project, the program type and Always Sync On Save.</summary>
    public class LinkingTests
    {
        public LinkingTests()
        {
            ApiServer.EnsureStarted();
        }

        [Fact]
        public void ProjectDropDown_LinksThePlan_AddsTheSyvetiaColumns_AndTheLinkSurvivesSaveAndReopen()
        {
            var path = ProjectAddin.WritePlan();
            ProjectAddin.ClearUserData();
            using (var addin = new ProjectAddin(path))
            {
                addin.Connect();
                // LinkProject waits for project 101 to appear in the list before selecting it.
                addin.LinkProject("101");
                addin.WaitFor(() => addin.StatusLabel == "Ready to sync");

                Assert.Equal(101, addin.StoredData.ProjectId);
                Assert.Equal("Riverside Apartments", addin.StoredData.ProjectName);
                // Linking claims Text30, Text29 and Text28 for the three Syvetia fields.
                Assert.Equal("Syvetia Plan Type", addin.Project.CustomFields["Text30"].Name);
                Assert.Equal("Syvetia Delay Type", addin.Project.CustomFields["Text29"].Name);
                Assert.Equal("Syvetia Status Tracker", addin.Project.CustomFields["Text28"].Name);
                Assert.True(addin.Project.CustomFields["Text30"].ValueList);
                // The plan type list begins with a [not imported] entry ahead of the phases.
                Assert.Equal(new[] { "[not imported]", "Design", "Procurement", "Construction", "Handover" }, addin.CustomField("Syvetia Plan Type").Values);
                Assert.Equal(new[] { "Weather", "Client Change", "Supply Chain" }, addin.CustomField("Syvetia Delay Type").Values);
                Assert.Equal(new[] { "Practical Completion", "Start on Site" }, addin.CustomField("Syvetia Status Tracker").Values);

                // Saving a linked plan prompts to update task items on the server; Answer's
                // default No declines.
                addin.Save();
                Assert.Contains(addin.Messages, x => x.StartsWith("Would you like to update 3 task items on Syvetia?"));
                addin.Close();
                // A new blank plan carries no SyvetiaData, which shows the link belongs to the
                // file.
                addin.New();
                Assert.Null(addin.StoredData);

                var reopened = addin.Open(path);
                // Reopening the file from disk restores the selected project and the Ready to sync
                // status.
                addin.WaitFor(() => addin.Get<ADXRibbonDropDown>("projectSelector").SelectedItemId == "101" && addin.StatusLabel == "Ready to sync");
                Assert.Equal(101, addin.StoredData.ProjectId);
                Assert.Equal("Syvetia Plan Type", reopened.CustomFields["Text30"].Name);
                // All five plan type values survive the save and reopen.
                Assert.Equal(5, reopened.CustomFields["Text30"].Values.Count);
            }
        }

        [Fact]
        public void ProgramDropDown_ShowsThePermissionForTheProgramType_AndAlwaysSyncOnSaveIsStoredInThePlan()
        {
            ProjectAddin.ClearUserData();
            using (var addin = new ProjectAddin(ProjectAddin.WritePlan()))
            {
                addin.Connect();
                addin.LinkProject("101");
                addin.WaitFor(() => addin.StatusLabel == "Ready to sync");
                var program = addin.Get<ADXRibbonDropDown>("programTypeSelector");

                // Program type 1 is Contract. The user lacks permission for it, yet the choice is
                // still stored in the plan.
                program.PerformAction("1");
                addin.WaitFor(() => addin.StatusLabel == "You do not have permission to sync this program type");
                Assert.Equal(ProgramType.Contract, addin.StoredData.ProgramType);

                // Program type 0, Target, brings back Ready to sync.
                program.PerformAction("0");
                addin.WaitFor(() => addin.StatusLabel == "Ready to sync");
                // PerformClick(true) ticks Always Sync On Save, which is stored in the plan at
                // once.
                addin.Get<ADXRibbonCheckBox>("uxSyvetiaSync").PerformClick(true);
                Assert.True(addin.StoredData.AutoSyncOnSave);
                Assert.Equal(ProgramType.Target, addin.StoredData.ProgramType);
            }
        }

        [Fact]
        public void WhenTheSupportingDataCannotBeFetched_LinkingAndTheProgramDropDownShowNoError()
        {
            ProjectAddin.ClearUserData();
            using (var addin = new ProjectAddin(ProjectAddin.WritePlan()))
            {
                addin.Connect();
                addin.WaitFor(() => addin.StatusLabel == "Please select a project");
                // The sign-in has expired, so the server refuses the supporting data.
                ProjectAddin.Resolve<IUserDataManager>().GetUserData().ApiAccessToken = "expired";

                // Linking with the refused token ends in the no-permission status, not an error
                // dialog.
                addin.LinkProject("101");
                addin.WaitFor(() => addin.StatusLabel == "You do not have permission to sync this program type");
                addin.Get<ADXRibbonDropDown>("programTypeSelector").PerformAction("1");
                // Pump allows 500 ms for any late dialog to surface before Messages is checked.
                addin.Pump(500);

                Assert.Empty(addin.Messages);
            }
        }
    }
}
