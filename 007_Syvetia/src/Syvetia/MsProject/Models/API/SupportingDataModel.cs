/*
 * Reference data for syncing: plan, delay and status tracker types, custom field names, access
 * flags for target and contract programs, and who made the last sync and the last original
 * snapshot, with when and from which file.
 */
using System;
using System.Collections.Generic;
using Syvetia.Office.Common.API;

namespace Syvetia.MsProject.Models.API
{
    public class SupportingDataModel
    {
        /// <summary>
        /// Only the three reference lists start empty. CustomFields stays null unless it is set.
        /// </summary>
        public SupportingDataModel()
        {
            PlanTypes = new List<BasicReferenceModel<int>>();
            DelayTypes = new List<BasicReferenceModel<int>>();
            StatusTrackerTypes = new List<BasicReferenceModel<int>>();
        }

        public List<BasicReferenceModel<int>> PlanTypes { get; set; }
        public List<BasicReferenceModel<int>> DelayTypes { get; set; }
        public List<string> CustomFields { get; set; }
        public List<BasicReferenceModel<int>> StatusTrackerTypes { get; set; }
        public bool CanAccessTargetProgram { get; set; }
        public bool CanAccessContractProgram { get; set; }
        public DateTime? LastSyncDate { get; set; }
        public string LastSyncFilePath { get; set; }
        public string LastSyncedBy { get; set; }
        public DateTime? LastOriginalSnapshotDate { get; set; }
        public string LastOriginalSnapshotFilePath { get; set; }

        public string LastOriginalSnapshotBy { get; set; }
    }
}
