/*
 * Holds an MS Project task together with its sync values: type names, parent id, long description
 * and custom fields.
 */
using System.Collections.Generic;
using Syvetia.MsProject.Models;
using Microsoft.Office.Interop.MSProject;

namespace Syvetia.MsProject.Sync
{
    public class TaskWrapper
    {
        public Task Task { get; set; }

        public string PlanTypeName { get; set; }

        public string DelayTypeName { get; set; }

        public int? ParentId { get; set; }

        public string LongDescription { get; set; }

        /// <summary>
        /// Only code in this assembly can assign the list.
        /// </summary>
        public List<TaskItemCustomField> CustomFields { get; internal set; }

        public string StatusTrackerTypeName { get; set; }
    }
}
