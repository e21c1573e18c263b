/*
 * Fetches user details, licences, the licence company and projects from the remote API, and posts
 * tracking events to it. Every call except LogIn builds its client and request with the base
 * class's PrepareClient and PrepareRequest, runs it through RestSharp, and mostly unwraps the
 * result from the Data property of an ApiResponse envelope. LogIn instead gets an access token
 * through the IdentityModel password grant and writes it, with the email address, onto the object
 * returned by UserDataManager.GetUserData. Only GetUserDetails can pass its own token to
 * PrepareRequest; the other calls pass null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Syvetia.Office.Common.API.Models.Auth;
using Syvetia.Office.Common.API.Models.Tracking;
using Syvetia.Office.Common.API.Models.Projects;
using RestSharp;
using Newtonsoft;
using IdentityModel;
using IdentityModel.Client;
using Syvetia.Office.Common.Data;
using Newtonsoft.Json;
using Syvetia.Office.Common.API.Models.Licences;
using StackifyLib;

namespace Syvetia.Office.Common.API.Implementation
{
    public class CommonApiClient : BaseSyvetiaApiClient, ICommonApiClient
    {
        /// <summary>
        /// Returns null instead of throwing on any failure, because both an exception from the
        /// request and a null envelope dereferenced below land in the catch.
        /// </summary>
        public async Task<UserDetailsModel> GetUserDetails(string accessToken = null)
        {
            var client = PrepareClient();
            var request = PrepareRequest($"auth/userdetails", accessToken, Method.Get);

            try
            {
                var response = await client.ExecuteAsync<ApiResponse<UserDetailsModel>>(request).ConfigureAwait(false);
                return response.Data.Data;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Returns false when the token endpoint reports an error and true after storing the token;
        /// it uses none of the base class helpers.
        /// </summary>
        public async Task<bool> LogIn(string emailAddress, string password, CancellationToken cancellationToken = default(CancellationToken)) 
        {
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "Attempting login for user " + emailAddress + "...");
            // A new HttpClient is made on each call, and the token address is ApiBaseUri with
            // /identity/connect/token appended.
            var client = new TokenClient(new System.Net.Http.HttpClient(), new TokenClientOptions
            {
                Address = ApplicationSettings.ApiBaseUri + "/identity/connect/token",
                ClientId = ApplicationSettings.ApiClientId,
                ClientSecret = ApplicationSettings.ApiClientSecret
            });
            // Asks for the api and openid scopes; cancellationToken reaches only this request.
            var token = await client.RequestTokenAsync(OidcConstants.GrantTypes.Password, new Parameters
            {
                { OidcConstants.TokenRequest.UserName, emailAddress },
                { OidcConstants.TokenRequest.Password, password },
                { OidcConstants.TokenRequest.Scope, "api openid" }
            }, cancellationToken);
            if (token.IsError)
            {
                if (ApplicationSettings.EnableDetailedLogging)
                    Logger.Queue("DEBUG", "...login attempt failed (" + token.HttpErrorReason + ")");
                return false;
            }
            // Only the fields on the user data object are set here; nothing in this method saves
            // them.
            var data = UserDataManager.GetUserData();
            data.ApiAccessToken = token.AccessToken;
            data.EmailAddress = emailAddress;
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "...login attempt succeeded");
            return true;
        }

        public async Task<IEnumerable<LicenceReferenceModel>> GetLicences()
        {
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "Fetching licence data...");
            var client = PrepareClient();
            var request = PrepareRequest($"licences", null, Method.Get);
            // Unlike GetUserDetails, failures are not caught here: CheckForFailedResponse runs
            // first, and then Data.Data is read without a null check.
            var response = await client.ExecuteAsync<ApiResponse<IEnumerable<LicenceReferenceModel>>>(request);
            CheckForFailedResponse(response);
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "...licence data fetched successfully");
            return response.Data.Data;
        }

        public async Task IdentifyUser(Dictionary<string, object> properties = null)
        {
            var client = PrepareClient();
            var request = PrepareRequest("tracking/identify", null, Method.Post);
            // When properties is null, the POST is sent with no body.
            if (properties != null)
                request.AddJsonBody(properties);
            // The response is awaited but not inspected, so the caller learns nothing of a failed
            // call.
            await client.ExecuteAsync<ApiResponse>(request);
        }

        public async Task Track(string action, Dictionary<string, object> properties = null)
        {
            var client = PrepareClient();
            var request = PrepareRequest("tracking/track", null, Method.Post);
            // The action name is always sent, while Properties may be null inside the body.
            var model = new TrackRequest()
            {
                ActionName = action,
                Properties = properties
            };
            request.AddJsonBody(model);
            await client.ExecuteAsync<ApiResponse>(request);
        }

        public async Task<BasicReferenceModel<int>> GetLicenceCompany()
        {
            var client = PrepareClient();
            var request = PrepareRequest("companies/licence-company", null, Method.Get);
            var response = await client.ExecuteAsync<ApiResponse<BasicReferenceModel<int>>>(request).ConfigureAwait(false);
            CheckForFailedResponse(response);
            // The null-conditional yields null for a missing envelope once CheckForFailedResponse
            // has returned.
            return response.Data?.Data;
        }

        public async Task<IEnumerable<BasicReferenceModel<int>>> GetProjects(bool? includeArchived)
        {
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "Fetching project data...");
            var client = PrepareClient();
            var request = PrepareRequest("projects/list", null, Method.Post);
            // A null includeArchived is passed through unchanged.
            GetProjectListRequest model = new GetProjectListRequest() 
            { 
                IncludeArchived = includeArchived,
            };
            // Paging is handed to GetPagedResults, which receives the client, the POST request and
            // this model.
            var res = await GetPagedResults<BasicReferenceModel<int>, GetProjectListRequest>(client, request, model);
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG", "...project data fetched succesfully");
            return res;
        }
    }
}
