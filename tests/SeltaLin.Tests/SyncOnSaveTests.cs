using System;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.MSProject;
using Newtonsoft.Json.Linq;
using Syvetia.MsProject.API;
using Syvetia.MsProject.Enums;
using Syvetia.Tests.Shared;
using Xunit;

namespace SeltaLin.Tests
{
    /// <summary>
    /// Saving a linked plan uploads its tasks (POST time/synctasks). Each test links its own project, so what the API
    /// stand-in keeps (state "project-sync", programs by "projectId/programType/monthly|snapshot") is the test's own.
    /// </summary>
    public class SyncOnSaveTests
    {
        public SyncOnSaveTests()
        {
            ApiServer.EnsureStarted();
        }

        [Fact]
        public void Save_AsksToUpdateTheTasks_AndOnYesTheServerHoldsThemWithTheirSyvetiaFieldsDatesBaselinesAndPredecessors()
        {
            using (var addin = Linked("103"))
            {
                SetColumn(addin, "Excavate", "Syvetia Plan Type", "Design");
                SetColumn(addin, "Excavate", "Syvetia Delay Type", "Weather");
                SetColumn(addin, "Excavate", "Syvetia Status Tracker", "Start on Site");
                // Only a prompt naming 3 task items is answered Yes, so a different count answers
                // No and the wait below times out instead of passing.
                addin.Answer = text => text.StartsWith("Would you like to update 3 task items on Syvetia?") ? DialogResult.Yes : DialogResult.No;

                addin.Save();
                // The upload finishes asynchronously after Save returns; a stored sync date is the
                // sign that it completed.
                addin.WaitFor(() => addin.StoredData.LastSyncDate != null);

                var excavate = ServerTask("103/0/monthly", Row(addin, "Excavate").Guid);
                // Null slots in Rows are skipped; 4 plan rows must each be found among the
                // uploaded tasks.
                Assert.Equal(4, addin.Project.Rows.Count(x => x != null && ServerTask("103/0/monthly", x.Guid) != null));
                Assert.Equal("Design", (string)excavate["PlanType"]);
                // The column text chosen above arrives as a numeric id rather than as text, unlike
                // the plan type.
                Assert.Equal(1, (int)excavate["DelayTypeId"]);
                Assert.Equal(2, (int)excavate["StatusTrackerTypeId"]);
                Assert.Equal(new DateTime(2025, 1, 6), (DateTime)excavate["StartDate"]);
                Assert.Equal(new DateTime(2025, 1, 10), (DateTime)excavate["EndDate"]);
                // Both baselines go up, in the order 0 then 1, each with its own dates.
                Assert.Equal(new[] { 0, 1 }, excavate["Baselines"].Select(x => (int)x["BaselineId"]));
                Assert.Equal(new DateTime(2025, 1, 9), (DateTime)excavate["Baselines"][0]["FinishDate"]);
                // Predecessors are sent as numeric ids, not as task GUIDs.
                Assert.Equal(new[] { 2 }, ServerTask("103/0/monthly", Row(addin, "Pour slab").Guid)["PredecessorIds"].Select(x => (int)x));
            }
        }

        [Fact]
        public void AlwaysSyncOnSave_UploadsWithoutAsking()
        {
            using (var addin = Linked("105"))
            {
                // Ticks the always-sync option; no Answer is set here, and the last assertion
                // checks that no update prompt was raised.
                addin.Get<ADXRibbonCheckBox>("uxSyvetiaSync").PerformClick(true);

                addin.Save();
                addin.WaitFor(() => addin.StoredData.LastSyncDate != null);

                Assert.NotNull(ServerTask("105/0/monthly", Row(addin, "Handover").Guid));
                Assert.DoesNotContain(addin.Messages, x => x.StartsWith("Would you like to update"));
            }
        }

        [Fact]
        public void ATaskDeletedInThePlan_IsDeletedOnTheServerAtTheNextSync()
        {
            using (var addin = Linked("106"))
            {
                addin.Answer = text => text.StartsWith("Would you like to update") ? DialogResult.Yes : DialogResult.No;
                // Read before the deletion, because Row looks tasks up by name and finds nothing
                // once the task is gone.
                var pourSlab = Row(addin, "Pour slab").Guid;
                addin.Save();
                addin.WaitFor(() => addin.StoredData.LastSyncDate != null);
                Assert.NotNull(ServerTask("106/0/monthly", pourSlab));

                addin.DeleteTask("Pour slab");
                addin.Save();
                // Waits until the second sync removes the task; if it never does, WaitFor fails
                // after its timeout.
                addin.WaitFor(() => ServerTask("106/0/monthly", pourSlab) == null);

                // Only the deleted task goes; the rest of the plan stays on the server.
                Assert.NotNull(ServerTask("106/0/monthly", Row(addin, "Excavate").Guid));
            }
        }

        [Fact]
        public void TwoTasksWithTheSameStatusTracker_StopTheSyncWithItsMessage()
        {
            using (var addin = Linked("107"))
            {
                SetColumn(addin, "Excavate", "Syvetia Status Tracker", "Start on Site");
                SetColumn(addin, "Pour slab", "Syvetia Status Tracker", "Start on Site");
                addin.Answer = text => text.StartsWith("Would you like to update") ? DialogResult.Yes : DialogResult.No;

                addin.Save();
                // The duplicate check raises this message in place of the upload.
                addin.WaitFor(() => addin.Messages.Any(x => x.StartsWith("A Status Tracker can only be applied to a single Task.")));

                Assert.Contains("Start on Site is currently applied to 2 Tasks.", addin.Messages.Last());
                Assert.Null(ServerTasks("107/0/monthly"));
            }
        }

        [Fact]
        public void OriginalProgramSnapshot_IsRefusedWhileATaskLacksBaseline1OrIsStarted_ElseConfirmedUploadedAsTheSnapshotAndUnticked()
        {
            using (var addin = Linked("108"))
            {
                var snapshot = addin.Get<ADXRibbonCheckBox>("uxOriginalProgramSnapshot");
                var handover = Row(addin, "Handover");
                // Kept so the baseline can be put back for the second save, which succeeds.
                var baseline1 = handover.Baselines[1];
                handover.Baselines.Remove(1);
                Row(addin, "Excavate").PercentCompleteValue = 50;
                // Yes goes only to the snapshot confirmation; any other prompt is answered No.
                addin.Answer = text => text.StartsWith("You are about to sync an original Target snapshot.") ? DialogResult.Yes : DialogResult.No;
                snapshot.PerformClick(true);

                // No wait follows this save: the refusal is already among the messages when Save
                // returns, before any upload.
                addin.Save();

                // One message lists every reason for refusal, here one task without Baseline 1 and
                // one task at 50% complete.
                Assert.Contains("1 task that will be synced has no Baseline 1 start or finish.", addin.Messages.Last());
                Assert.Contains("1 task is not 0% complete.", addin.Messages.Last());
                // A refused snapshot leaves the option ticked, so the next save tries the snapshot
                // again.
                Assert.True(snapshot.Pressed);

                handover.Baselines[1] = baseline1;
                Row(addin, "Excavate").PercentCompleteValue = 0;
                addin.Save();
                addin.WaitFor(() => addin.StoredData.LastSyncDate != null);

                // After a snapshot upload the option is unticked, so later saves go back to the
                // normal sync.
                Assert.False(snapshot.Pressed);
                Assert.NotNull(ServerTask("108/0/snapshot", handover.Guid));
                // The snapshot goes under the snapshot key only; nothing is written to the monthly
                // program.
                Assert.Null(ServerTasks("108/0/monthly"));
                var supportingData = ProjectAddin.Resolve<ISyvetiaApiClient>().GetSupportingData(108, ProgramType.Target);
                // The call returns a task; WaitFor pumps messages until it completes, so reading
                // Result below does not block.
                addin.WaitFor(() => supportingData.IsCompleted);
                Assert.Equal(addin.Project.FullName, supportingData.Result.LastOriginalSnapshotFilePath);
            }
        }

        [Fact]
        public void AfterASyncFromAnotherFile_LinkingWarnsThatThePlanWasLastSyncedFromADifferentFile()
        {
            using (var addin = Linked("110"))
            {
                // The path of the file that made the first sync, which the later warning must
                // show.
                var syncedFrom = addin.Project.FullName;
                addin.Answer = text => text.StartsWith("Would you like to update") ? DialogResult.Yes : DialogResult.No;
                addin.Save();
                addin.WaitFor(() => addin.StoredData.LastSyncDate != null);

                // Opens a freshly written copy of the sample plan, so the plan now comes from a
                // different file.
                addin.Open(ProjectAddin.WritePlan());
                // Cleared so that the wait and the assertions below see only messages raised by
                // the relink.
                addin.Messages.Clear();
                addin.LinkProject("110");
                addin.WaitFor(() => addin.Messages.Any(x => x.StartsWith("Warning: This program was last synced to Syvetia from a different file.")));

                Assert.Contains("Program Path: " + syncedFrom, addin.Messages.Last());
                Assert.Contains("The last sync was initiated by Test User", addin.Messages.Last());
            }
        }

        [Fact]
        public void AlwaysSyncOnSave_WhileDisconnected_DeniesTheUploadWithoutAnError()
        {
            ProjectAddin.ClearUserData();
            // Builds a plan whose document properties already carry the link data, project 111
            // with sync on save turned on, while ClearUserData above leaves the add-in signed out.
            var plan = ProjectAddin.WritePlan(ProjectAddin.SamplePlan.Replace("\"Title\"", "\"DocumentProperties\": { \"SyvetiaData\": \"{\\\"ProjectId\\\":111,\\\"AutoSyncOnSave\\\":true}\" }, \"Title\""));
            using (var addin = new ProjectAddin(plan))
            {
                addin.Save();
                // Gives any asynchronous work half a second on the message loop before checking
                // that nothing was shown, neither a prompt nor an error.
                addin.Pump(500);

                Assert.Empty(addin.Messages);
            }
        }

        /// <summary>The sample plan, connected as the test user and linked to the project (Target program).</summary>
        private static ProjectAddin Linked(string projectId)
        {
            // Clears the stored sign-in so every test starts from the same user state before it
            // connects.
            ProjectAddin.ClearUserData();
            var addin = new ProjectAddin(ProjectAddin.WritePlan());
            addin.Connect();
            addin.LinkProject(projectId);
            // Linking finishes asynchronously; this label marks the point where a save can sync.
            // The caller disposes the returned add-in.
            addin.WaitFor(() => addin.StatusLabel == "Ready to sync");
            return addin;
        }

        private static PlanTask Row(ProjectAddin addin, string taskName)
        {
            // Null slots are skipped; First throws when no task has the name.
            return addin.Project.Rows.First(x => x?.Name == taskName);
        }

        /// <summary>Types the value into the task's Syvetia column, as the user does in the task table.</summary>
        private static void SetColumn(ProjectAddin addin, string taskName, string column, string value)
        {
            // Finds the custom field whose display name is the column and writes the value under
            // that field's key.
            Row(addin, taskName).Fields[addin.Project.CustomFields.First(x => x.Value.Name == column).Key] = value;
        }

        /// <summary>The tasks the API stand-in keeps for the program; null when it holds none.</summary>
        private static JObject[] ServerTasks(string program)
        {
            var state = ApiServer.GetState("project-sync");
            // Missing state or no entry for the program gives null; Tasks is an object whose
            // property values are the task objects.
            var tasks = state == null ? null : JObject.Parse(state)["Programs"][program]?["Tasks"];
            return tasks?.Children<JProperty>().Select(x => (JObject)x.Value).ToArray();
        }

        private static JObject ServerTask(string program, string taskGuid)
        {
            // Compares parsed GUIDs, so differences in letter case or format between the plan and
            // the JSON do not matter.
            return ServerTasks(program)?.FirstOrDefault(x => (Guid)x["UniqueId"] == Guid.Parse(taskGuid));
        }
    }
}
