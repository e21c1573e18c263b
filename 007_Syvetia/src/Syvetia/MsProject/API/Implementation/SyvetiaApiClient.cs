/*
 * Calls two service endpoints, using PrepareClient and PrepareRequest inherited from
 * BaseSyvetiaApiClient. UploadTasks wraps the task sync model in a request object, serialises it
 * to JSON, gzips it and posts it. GetSupportingData adds query parameters and unwraps the model
 * from the nested response. The two handle failure differently. An upload throws only when no
 * reply body can be read. A supporting-data request leaves the check to CheckForFailedResponse.
 */
using Syvetia.MsProject.Models;
using Syvetia.MsProject.Models.API;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.API.Implementation;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using Unity;

namespace Syvetia.MsProject.API.Implementation
{
    public class SyvetiaApiClient : BaseSyvetiaApiClient, ISyvetiaApiClient
    {
        public async Task<ApiResponse> UploadTasks(TaskSyncModel taskSyncModel)
        {
            var client = PrepareClient();
            var request = PrepareRequest("time/synctasks", method: Method.Post);

            var jsonContent = JsonConvert.SerializeObject(
                new SyncTasksRequest() { Data = taskSyncModel }
            );

            using (var memoryStream = new MemoryStream())
            {
                byte[] gzippedBytes;
                // leaveOpen keeps memoryStream readable after the GZipStream is disposed.
                // Disposing it writes the last compressed block and the gzip footer, so ToArray
                // must run only after this block closes or the body would be cut short.
                using (
                    var gZipStream = new GZipStream(
                        memoryStream,
                        CompressionMode.Compress,
                        leaveOpen: true
                    )
                )
                {
                    var requestBodyBytes = Encoding.UTF8.GetBytes(jsonContent);
                    gZipStream.Write(requestBodyBytes, 0, requestBodyBytes.Length);
                }
                gzippedBytes = memoryStream.ToArray();

                // The body is the compressed bytes labelled application/json, and the
                // Content-Encoding header tells the server to unzip them before parsing.
                request.AddParameter("application/json", gzippedBytes, ParameterType.RequestBody);
                request.AddHeader("Content-Encoding", "gzip");
            }

            var response = await client.ExecuteAsync<ApiResponse>(request);

            // A request that gets no readable reply, such as a network error, is thrown. A reply
            // with Success false goes back to the caller, which explains it to the user.
            if (response.Data == null)
            {
                // The server's own message from the body is preferred, and RestSharp's error text
                // is used when ParseErrorMessage yields null.
                throw new ApiException(response.StatusCode, ParseErrorMessage(response.Content) ?? response.ErrorMessage, response.ErrorException);
            }

            return response.Data;
        }

        public async Task<SupportingDataModel> GetSupportingData(
            int? projectId,
            Enums.ProgramType programType = Enums.ProgramType.Target
        )
        {
            var client = PrepareClient();
            var request = PrepareRequest("time/supportingdata");

            // A null projectId leaves the parameter out entirely rather than sending an empty
            // value.
            if (projectId.HasValue)
            {
                request.AddQueryParameter("projectId", projectId.Value.ToString());
            }

            // The enum goes as its integer because ProgramType sets no explicit values: Target
            // gives "0" and Contract gives "1".
            request.AddQueryParameter("programType", ((int)programType).ToString());

            var response = await client.ExecuteAsync<ApiResponse<SupportingDataModel>>(request);

            CheckForFailedResponse(response);

            // response.Data is the ApiResponse wrapper, and its Data is the model.
            return response.Data.Data;
        }
    }
}
