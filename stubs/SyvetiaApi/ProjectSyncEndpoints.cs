// Stand-in for the Syvetia web API: the endpoints owned by the Project sync helper (only that part edits this file).
// POST time/synctasks (gzip JSON {Data: TaskSyncModel}) checks the project (one of the licence in force) and the caller's
// permission for the program type, keeps the tasks per project, program type and kind (the monthly program or the original
// snapshot) by UniqueId, removing those sent as deletes, keeps the calendars, checks each task's plan type, delay type and
// status tracker against the project's supporting data (ProjectEndpoints) and answers their faults as ErrorMessages, and
// records the last sync or last snapshot (date, file path, user) in ProjectEndpoints.SyncRecord, which GET
// time/supportingdata returns. State "project-sync"; GET /stand-in/state/project-sync shows it read-only for tests.
using System.Text.Json;
using SyvetiaApi.ProjectSync;

namespace SyvetiaApi.ProjectSync
{
    public class SyncBaseline
    {
        public int BaselineId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime FinishDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public int WorkingDays { get; set; }
    }

    /// <summary>One task as the add-in sends it (TaskItem) and as the API keeps it. Operation: 0 add, 1 delete.</summary>
    public class SyncTask
    {
        public string PlanType { get; set; }
        public int? DelayTypeId { get; set; }
        public List<JsonElement> CustomFields { get; set; }
        public int? StatusTrackerTypeId { get; set; }
        public int Operation { get; set; }
        public bool Critical { get; set; }
        public string LongDescription { get; set; }
        public int ExternalTaskId { get; set; }
        public int DisplayId { get; set; }
        public int? ParentId { get; set; }
        public int Level { get; set; }
        public Guid UniqueId { get; set; }
        public List<SyncBaseline> Baselines { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime? ActualStartDate { get; set; }
        public DateTime? ActualFinishDate { get; set; }
        public int PercentComplete { get; set; }
        public string TaskName { get; set; }
        public string Notes { get; set; }
        public decimal StartSlack { get; set; }
        public decimal FinishSlack { get; set; }
        public decimal FreeSlack { get; set; }
        public decimal TotalSlack { get; set; }
        public string OutlineNumber { get; set; }
        public decimal Duration { get; set; }
        public string CalendarName { get; set; }
        public List<int> PredecessorIds { get; set; }
        public decimal FinishVariance { get; set; }
        public bool IsSummary { get; set; }
        public bool IsMilestone { get; set; }
    }

    public class TaskSyncModel
    {
        public List<SyncTask> Tasks { get; set; }
        public List<JsonElement> Calendars { get; set; }
        public string AddinVersion { get; set; }
        public string ProgramName { get; set; }
        public int ProjectId { get; set; }
        public int ProgramType { get; set; }
        public string FilePath { get; set; }
        public decimal OverallFinishVariance { get; set; }
        public int BaselineIdForFinishVariance { get; set; }
        public DateTime? StatusDate { get; set; }
        public bool IsOriginalProgramSnapshot { get; set; }
    }

    public class SyncTasksRequest
    {
        public TaskSyncModel Data { get; set; }
    }

    /// <summary>One synced program: its tasks by UniqueId, its calendars and the details of the last upload.</summary>
    public class SyncedProgram
    {
        public Dictionary<Guid, SyncTask> Tasks { get; set; } = new Dictionary<Guid, SyncTask>();
        public List<JsonElement> Calendars { get; set; } = new List<JsonElement>();
        public string ProgramName { get; set; }
        public string AddinVersion { get; set; }
        public decimal OverallFinishVariance { get; set; }
        public int BaselineIdForFinishVariance { get; set; }
        public DateTime? StatusDate { get; set; }
    }

    /// <summary>The synced programs by "projectId/programType/monthly" or "projectId/programType/snapshot".</summary>
    public class ProjectSyncState
    {
        public Dictionary<string, SyncedProgram> Programs { get; set; } = new Dictionary<string, SyncedProgram>();
    }
}

namespace SyvetiaApi
{
    public static class ProjectSyncEndpoints
    {
        public static void Map(WebApplication app, ApiStore store)
        {
            app.MapPost("time/synctasks", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var model = (await Api.ReadBody<SyncTasksRequest>(request))?.Data;
                if (model == null)
                {
                    return Answer(false, ApiResult.ErrorValidation, "The request has no tasks to sync");
                }

                if (!store.ProjectsOf(caller.Licence, true).Any(p => p.Id == model.ProjectId))
                {
                    return Answer(false, ApiResult.ErrorGeneral, $"Project {model.ProjectId} was not found");
                }

                var programName = model.ProgramType == 1 ? "Contract" : "Target";
                if (!ProjectEndpoints.CanAccess(store, caller.User, model.ProgramType))
                {
                    return Answer(false, ApiResult.ErrorAuthorisation, $"You do not have permission to sync the {programName} program");
                }

                var referenceData = ProjectEndpoints.ReferenceData(store, model.ProjectId);
                var record = ProjectEndpoints.SyncRecord(store, model.ProjectId, model.ProgramType);
                var faults = new List<string>();
                var state = store.State("project-sync", () => new ProjectSyncState());
                lock (store.Sync)
                {
                    var programKey = model.ProjectId + "/" + model.ProgramType + (model.IsOriginalProgramSnapshot ? "/snapshot" : "/monthly");
                    if (!state.Programs.TryGetValue(programKey, out var program))
                    {
                        program = new SyncedProgram();
                        state.Programs[programKey] = program;
                    }

                    foreach (var task in model.Tasks ?? new List<SyncTask>())
                    {
                        if (task.Operation == 1)
                        {
                            program.Tasks.Remove(task.UniqueId);
                            continue;
                        }

                        if (task.PlanType != null && !referenceData.PlanTypes.Any(x => x.Name == task.PlanType))
                        {
                            faults.Add($"Task '{task.TaskName}': '{task.PlanType}' is not a plan type of this project");
                        }

                        if (task.DelayTypeId != null && !referenceData.DelayTypes.Any(x => x.Id == task.DelayTypeId))
                        {
                            faults.Add($"Task '{task.TaskName}': delay type {task.DelayTypeId} is not a delay type of this project");
                        }

                        if (task.StatusTrackerTypeId != null && !referenceData.StatusTrackerTypes.Any(x => x.Id == task.StatusTrackerTypeId))
                        {
                            faults.Add($"Task '{task.TaskName}': status tracker {task.StatusTrackerTypeId} is not a status tracker of this project");
                        }

                        program.Tasks[task.UniqueId] = task;
                    }

                    program.Calendars = model.Calendars ?? new List<JsonElement>();
                    program.ProgramName = model.ProgramName;
                    program.AddinVersion = model.AddinVersion;
                    program.OverallFinishVariance = model.OverallFinishVariance;
                    program.BaselineIdForFinishVariance = model.BaselineIdForFinishVariance;
                    program.StatusDate = model.StatusDate;

                    if (model.IsOriginalProgramSnapshot)
                    {
                        record.LastOriginalSnapshotDate = DateTime.Now;
                        record.LastOriginalSnapshotFilePath = model.FilePath;
                        record.LastOriginalSnapshotBy = caller.User.Name;
                    }
                    else
                    {
                        record.LastSyncDate = DateTime.Now;
                        record.LastSyncFilePath = model.FilePath;
                        record.LastSyncedBy = caller.User.Name;
                    }
                }

                return Answer(true, ApiResult.Success, faults.ToArray());
            }));
        }

        /// <summary>Always a 200 ApiResponse: the add-in reads the body whatever the status, and shows ErrorMessages.</summary>
        private static IResult Answer(bool success, ApiResult result, params string[] errorMessages)
        {
            return Results.Json(new ApiResponse<object> { Result = result, Success = success, ErrorMessages = errorMessages.Length == 0 ? null : errorMessages }, Api.Json);
        }
    }
}
