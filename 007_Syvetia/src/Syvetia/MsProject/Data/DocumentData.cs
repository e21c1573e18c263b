/*
 * Per-project sync settings, stored as JSON inside the project file. A project can be synced only
 * once a project ID has been set.
 */
using Syvetia.MsProject.Enums;
using System;

namespace Syvetia.MsProject.Data
{
    public class DocumentData
    {

        public int? ProjectId { get; set; }

        public string ProjectName { get; set; }

        public ProgramType ProgramType { get; set; }

        public DateTime? LastSyncDate { get; set; }

        public bool AutoSyncOnSave { get; set; }

        public bool IsValidForSync()
        {
            return ProjectId.HasValue;
        }
    }
}
