// Stand-in for the Syvetia web API: the endpoints owned by the Project-start helper (only that part edits this file).
// GET time/supportingdata?projectId=&programType= answers, for the caller's licence, the project's plan types, delay
// types, status tracker types and custom field names (seed/project.json), the caller's permission per program type,
// and the last sync and last original snapshot of that project's program, which POST time/synctasks
// (ProjectSyncEndpoints.cs) records through ProjectEndpoints.SyncRecord.
namespace SyvetiaApi
{
    public class ProjectReference
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>The reference lists a project's tasks are checked against.</summary>
    public class ProjectReferenceData
    {
        public List<ProjectReference> PlanTypes { get; set; } = new List<ProjectReference>();
        public List<ProjectReference> DelayTypes { get; set; } = new List<ProjectReference>();
        public List<ProjectReference> StatusTrackerTypes { get; set; } = new List<ProjectReference>();
        public List<string> CustomFields { get; set; } = new List<string>();
    }

    /// <summary>Which program types (Target 0, Contract 1) a user may sync; users not listed may sync both.</summary>
    public class ProgramPermission
    {
        public int UserId { get; set; }
        public bool Target { get; set; }
        public bool Contract { get; set; }
    }

    public class ProjectSeed
    {
        /// <summary>The lists of a project not listed in Projects, and of no project.</summary>
        public ProjectReferenceData Default { get; set; } = new ProjectReferenceData();
        public Dictionary<int, ProjectReferenceData> Projects { get; set; } = new Dictionary<int, ProjectReferenceData>();
        public List<ProgramPermission> ProgramPermissions { get; set; } = new List<ProgramPermission>();
    }

    /// <summary>The last monthly sync and the last original snapshot of one project's program (Target or Contract).</summary>
    public class ProgramSyncRecord
    {
        public DateTime? LastSyncDate { get; set; }
        public string LastSyncFilePath { get; set; }
        public string LastSyncedBy { get; set; }
        public DateTime? LastOriginalSnapshotDate { get; set; }
        public string LastOriginalSnapshotFilePath { get; set; }
        public string LastOriginalSnapshotBy { get; set; }
    }

    public static class ProjectEndpoints
    {
        public static ProjectSeed Seed(ApiStore store)
        {
            return store.State("project-seed", () => store.LoadSeed<ProjectSeed>("project") ?? new ProjectSeed());
        }

        /// <summary>The project's reference lists (the default lists when the project has none of its own, or for no project).</summary>
        public static ProjectReferenceData ReferenceData(ApiStore store, int? projectId)
        {
            var seed = Seed(store);
            return projectId.HasValue && seed.Projects.TryGetValue(projectId.Value, out var data) ? data : seed.Default;
        }

        public static bool CanAccess(ApiStore store, SeedUser user, int programType)
        {
            var permission = Seed(store).ProgramPermissions.FirstOrDefault(x => x.UserId == user.Id);
            return permission == null || (programType == 1 ? permission.Contract : permission.Target);
        }

        /// <summary>The record of the project's program, created empty on first use; lock store.Sync while using it.</summary>
        public static ProgramSyncRecord SyncRecord(ApiStore store, int projectId, int programType)
        {
            var records = store.State("project-sync-records", () => new Dictionary<string, ProgramSyncRecord>());
            lock (store.Sync)
            {
                var key = projectId + ":" + programType;
                if (!records.TryGetValue(key, out var record))
                {
                    record = new ProgramSyncRecord();
                    records[key] = record;
                }

                return record;
            }
        }

        public static void Map(WebApplication app, ApiStore store)
        {
            app.MapGet("time/supportingdata", (HttpRequest request, int? projectId, int? programType) => Api.Call(request, store, caller =>
            {
                if (projectId.HasValue && store.ProjectsOf(caller.Licence, true).All(p => p.Id != projectId.Value))
                {
                    return Api.NotFound($"Project {projectId} not found");
                }

                var type = programType ?? 0;
                if (type != 0 && type != 1)
                {
                    return Api.Invalid($"Unknown program type {type}");
                }

                var data = ReferenceData(store, projectId);
                var record = projectId.HasValue ? SyncRecord(store, projectId.Value, type) : new ProgramSyncRecord();
                lock (store.Sync)
                {
                    return Api.Ok(new
                    {
                        data.PlanTypes,
                        data.DelayTypes,
                        data.StatusTrackerTypes,
                        data.CustomFields,
                        CanAccessTargetProgram = CanAccess(store, caller.User, 0),
                        CanAccessContractProgram = CanAccess(store, caller.User, 1),
                        record.LastSyncDate,
                        record.LastSyncFilePath,
                        record.LastSyncedBy,
                        record.LastOriginalSnapshotDate,
                        record.LastOriginalSnapshotFilePath,
                        record.LastOriginalSnapshotBy
                    });
                }
            }));
        }
    }
}
