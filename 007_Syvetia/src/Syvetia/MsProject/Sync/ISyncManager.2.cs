using System.Collections.Generic;
using System.Threading.Tasks;
using Syvetia.MsProject.Models;
using Syvetia.MsProject.Models.API;
using Microsoft.Office.Interop.MSProject;

namespace Syvetia.MsProject.Sync
{
    public interface ISyncManager
    {
        /// <summary>
        /// Deleted tasks come as a set, so each task appears at most once.
        /// </summary>
        Task Sync(Project project, HashSet<TaskItem> deletedTasks, SupportingDataModel supportingData);
    }
}
