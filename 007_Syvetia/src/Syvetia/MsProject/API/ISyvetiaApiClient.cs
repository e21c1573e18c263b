/*
 * Declares the service client: it is initialised with an app name and version, fetches supporting
 * data for an optional project and program type, and uploads tasks.
 */
using Syvetia.MsProject.Enums;
using Syvetia.MsProject.Models;
using Syvetia.MsProject.Models.API;
using Syvetia.Office.Common.API;
using System.Threading.Tasks;
using Unity;

namespace Syvetia.MsProject.API
{
    public interface ISyvetiaApiClient
    {
        void Initialise(string appName, string version);

        Task<SupportingDataModel> GetSupportingData(
            int? projectId,
            ProgramType programType = ProgramType.Target
        );
        Task<ApiResponse> UploadTasks(TaskSyncModel taskSyncModel);
    }
}
