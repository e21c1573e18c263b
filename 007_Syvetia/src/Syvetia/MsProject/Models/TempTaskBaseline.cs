using Microsoft.Office.Interop.MSProject;
using System;

namespace Syvetia.MsProject.Models
{
    /// <summary>
    /// Temporary object created at runtime when syncing a project to Syvetia. You can't store baselines as an array on the main
    /// task object
    /// </summary>
    public class TempTaskBaseline
    {
        /// <summary>
        /// One entry per baseline of a task, listed in TaskItem.Baselines rather than held as
        /// fields on the task.
        /// </summary>
        public int BaselineId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime FinishDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public int WorkingDays { get; set; }
    }
}
