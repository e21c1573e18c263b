/*
 * One task prepared for sync. It carries identity, outline position, dates, slack, duration,
 * baselines, predecessors and Syvetia custom fields.
 */
using Syvetia.MsProject.Enums;
using System.Collections.Generic;

namespace Syvetia.MsProject.Models
{
    public class TaskItem
    {
        public string PlanType { get; set; }
        public int? DelayTypeId { get; set; }
        public List<TaskItemCustomField> CustomFields { get; set; }
        public int? StatusTrackerTypeId { get; set; }

        public TaskItemOperation Operation { get; set; }
        public bool Critical { get; set; }
        public string LongDescription { get; set; }
        public int ExternalTaskId { get; set; }
        public int DisplayId { get; set; }
        public int? ParentId { get; set; }

        public int Level { get; set; }

        public System.Guid UniqueId { get; set; }
        public List<TempTaskBaseline> Baselines { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public System.DateTime? ActualStartDate { get; set; }
        public System.DateTime? ActualFinishDate { get; set; }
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

        /// <summary>
        /// Two items are equal when both UniqueId and TaskName match. The Guid values are boxed and
        /// compared by value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TaskItem))
            {
                return false;
            }
            var e = (TaskItem)obj;
            return string.Equals(e.UniqueId, this.UniqueId) && e.TaskName == this.TaskName;
        }
        /// <summary>
        /// The hash uses only TaskName plus the constant 1968. This keeps it consistent with
        /// Equals, because equal items always share a name. A null name hashes to 1968.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hash = 82 * 24;
                return hash + (this.TaskName?.GetHashCode() ?? 0);
            }
        }
    }
}
