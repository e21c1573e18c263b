/*
 * The payload of one task sync. It holds tasks and calendars, project and file details, a status
 * date, the overall finish variance against one baseline, and a flag for an original program
 * snapshot.
 */
using System.Collections.Generic;
using Syvetia.MsProject.Enums;

namespace Syvetia.MsProject.Models
{
    public class TaskSyncModel
    {
        public List<TaskItem> Tasks { get; set; }
        public List<CalendarPendingImport> Calendars { get; set; }
        public string AddinVersion { get; set; }
        public string ProgramName { get; set; }
        public int ProjectId { get; set; }
        public ProgramType ProgramType { get; set; }
        public string FilePath { get; set; }

        public decimal OverallFinishVariance { get; set; }
        public int BaselineIdForFinishVariance { get; set; }
        public System.DateTime? StatusDate { get; set; }
        public bool IsOriginalProgramSnapshot { get; set; }
    }
}
