using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The options of a time (programme) widget; the names match GetTimeWidgetRequest.
    /// </summary>
    public class TimeWidgetData : StandardWidgetData
    {
        public bool? CriticalTasksOnly { get; set; }
        public bool? ShowMilestonesOnly { get; set; }
        public bool? ShowTasksForDatePeriodOnly { get; set; }
        public ProgramType ProgramType { get; set; }
        public int CriticalOrFinishVariance { get; set; }
        public int MilestoneStatus { get; set; }
        public int? PlanTypeId { get; set; }
        public int? BaselineId { get; set; }
    }
}
