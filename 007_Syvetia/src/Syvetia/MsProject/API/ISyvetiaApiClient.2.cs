using System.Threading.Tasks;
using Syvetia.MsProject.Enums;
using Syvetia.MsProject.Models;
using Syvetia.MsProject.Models.API;
using Syvetia.Office.Common.API;

namespace Syvetia.MsProject.API
{
    public interface ISyvetiaApiClient
    {
        void Initialise(string appName, string version);

        /// <summary>
        /// The project id is nullable and the programme type defaults to Target when the caller
        /// omits it.
        /// </summary>
        Task<SupportingDataModel> GetSupportingData(int? projectId, ProgramType programType = ProgramType.Target);

        /// <summary>
        /// Sends the added and deleted tasks gathered in the sync model in one upload.
        /// </summary>
        Task<ApiResponse> UploadTasks(TaskSyncModel taskSyncModel);        
    }
}
