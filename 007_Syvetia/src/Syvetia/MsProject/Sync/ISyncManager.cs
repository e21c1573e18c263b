/*
 * Declares one asynchronous sync of a Project, given deleted task items, supporting data and a
 * snapshot flag, with a bool as its result.
 */
using Syvetia.MsProject.Enums;
using Syvetia.MsProject.Models;
using Syvetia.MsProject.Models.API;
using Microsoft.Office.Interop.MSProject;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using Unity;
using Task = Microsoft.Office.Interop.MSProject.Task;

namespace Syvetia.MsProject.Sync
{
    public interface ISyncManager
    {
        Task<bool> Sync(Project project, HashSet<TaskItem> deletedTasks, SupportingDataModel supportingData, bool isOriginalProgramSnapshot);
    }
}
