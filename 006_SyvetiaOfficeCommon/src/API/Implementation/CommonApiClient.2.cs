using RestSharp;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Syvetia.Office.Common.API.Models.Auth;
using Syvetia.Office.Common.API.Models.Licences;
using Syvetia.Office.Common.Data;
using IdentityModel.Client;
using StackifyLib;
using Syvetia.Office.Common.API.Models.Tracking;
using Syvetia.Office.Common.API.Models.Projects;

namespace Syvetia.Office.Common.API.Implementation
{
    public class CommonApiClient : BaseSyvetiaApiClient, ICommonApiClient
    {
        /// <summary>
        /// Any failure, including a response with no body, is swallowed and reported as null rather
        /// than thrown.
        /// </summary>
        public async Task<UserDetailsModel> GetUserDetails(string accessToken = null)
        {
            var client = PrepareClient();
            // A non-null accessToken is passed on to PrepareRequest in place of its default.
            var request = PrepareRequest("auth/userdetails", accessToken);

            try
            {
                var apiResponse = await client.ExecuteAsync<ApiResponse<UserDetailsModel>>(request).ConfigureAwait(false);

                return apiResponse.Data.Data;
            }
            catch
            {
                return null;
            }            
        }

        /// <summary>
        /// Returns false when the token endpoint reports an error, and throws nothing of its own
        /// for a rejected login.
        /// </summary>
        public async Task<bool> LogIn(string emailAddress, string password, CancellationToken cancellationToken = default)
        {
            if (ApplicationSettings.EnableDetailedLogging)
            {
                Logger.Queue("DEBUG", $"Attempting login for user {emailAddress}...");
            }

            var client = new TokenClient($"{ApplicationSettings.ApiBaseUri}/identity/connect/token", ApplicationSettings.ApiClientId, ApplicationSettings.ApiClientSecret);
            // The password grant asks for the "api" and "openid" scopes.
            var response = await client.RequestResourceOwnerPasswordAsync(emailAddress, password, "api openid", null, cancellationToken);

            if (response.IsError)
            {
                if (ApplicationSettings.EnableDetailedLogging)
                {
                    Logger.Queue("DEBUG", $"...login attempt failed ({response.HttpErrorReason})");
                }

                return false;
            }

            // The token and email are set only after a successful response, so a failed login
            // leaves the stored user data unchanged.
            var userData = UserDataManager.GetUserData();
            userData.ApiAccessToken = response.AccessToken;
            userData.EmailAddress = emailAddress;

            if (ApplicationSettings.EnableDetailedLogging)
            {
                Logger.Queue("DEBUG", "...login attempt succeeded");
            }

            return true;
        }

        public async Task<IEnumerable<LicenceReferenceModel>> GetLicences()
        {
            if (ApplicationSettings.EnableDetailedLogging)
            {
                Logger.Queue("DEBUG", $"Fetching licence data...");
            }

            var client = PrepareClient();
            var apiRequest = PrepareRequest("licences");
            
            var apiResponse = await client.ExecuteAsync<ApiResponse<IEnumerable<LicenceReferenceModel>>>(apiRequest);
            // The response is passed to CheckForFailedResponse before its body is read.
            CheckForFailedResponse(apiResponse);

            if (ApplicationSettings.EnableDetailedLogging)
            {
                Logger.Queue("DEBUG", $"...licence data fetched successfully");
            }

            return apiResponse.Data.Data;
        }

        public async Task IdentifyUser(Dictionary<string, object> properties = null)
        {
            var client = PrepareClient();
            var apiRequest = PrepareRequest("tracking/identify", method: Method.Post);

            // With null properties the request is sent without a body.
            if(properties != null)
            {
                apiRequest.AddJsonBody(properties);
            }            

            // The response is not inspected, so tracking failures do not reach the caller.
            await client.ExecuteAsync<ApiResponse>(apiRequest);
        }

        public async Task Track(string action, Dictionary<string, object> properties = null)
        {
            var client = PrepareClient();
            var apiRequest = PrepareRequest("tracking/track", method: Method.Post);

            var data = new TrackRequest { ActionName = action, Properties = properties };
            apiRequest.AddJsonBody(data);

            await client.ExecuteAsync<ApiResponse>(apiRequest);
        }

        public async Task<BasicReferenceModel<int>> GetLicenceCompany()
        {
            var client = PrepareClient();
            var request = PrepareRequest("companies/licence-company");

            var apiResponse = await client.ExecuteAsync<ApiResponse<BasicReferenceModel<int>>>(request).ConfigureAwait(false);
            CheckForFailedResponse(apiResponse);

            // Unlike GetLicences, a missing body yields null here.
            return apiResponse.Data?.Data;
        }

        public async Task<IEnumerable<BasicReferenceModel<int>>> GetProjects(bool? includeArchived)
        {
            if (ApplicationSettings.EnableDetailedLogging)
            {
                Logger.Queue("DEBUG", $"Fetching project data...");
            }

            var client = PrepareClient();
            // The list filter travels in the body, so this uses POST.
            var request = PrepareRequest("projects/list", method: Method.Post);

            // A null IncludeArchived is sent as is.
            var listRequest = new GetProjectListRequest { IncludeArchived = includeArchived };
            var projects = await GetPagedResults<BasicReferenceModel<int>, GetProjectListRequest>(client, request, listRequest);

            if (ApplicationSettings.EnableDetailedLogging)
            {
                Logger.Queue("DEBUG", $"...project data fetched succesfully");
            }

            return projects;
        }
    }
}
