using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Syvetia.Office.Common.API.Models;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.Monitoring;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Serializers.Json;
using StackifyLib;
using Unity;

namespace Syvetia.Office.Common.API.Implementation
{
    /// <summary>
    /// Base for the API clients. Call Initialise before any request so the application and version
    /// headers can be added.
    /// </summary>
    public abstract class BaseSyvetiaApiClient
    {
        protected string Version;
        protected string AppName;

        /// <summary>
        /// Static, so every derived client shares one RestClient. The first client to call
        /// PrepareClient fixes the base URI, the proxy and the serializer options for all later
        /// ones.
        /// </summary>
        private static RestClient _client;

        [Dependency]
        public IUserDataManager UserDataManager { get; set; }

        [Dependency]
        public IApplicationSettings ApplicationSettings { get; set; }

        [Dependency]
        public IErrorReporter ErrorReporter { get; set; }

        /// <summary>
        /// This should be called before making any API calls so that we can put the relevant data into the headers
        /// </summary>
        public void Initialise(string appName, string version)
        {
            this.AppName = appName;
            this.Version = version;
        }

        /// <summary>
        /// Common preparation method to build the client for our base URL
        /// </summary>
        /// <returns></returns>
        protected virtual RestClient PrepareClient()
        {
            // Settings are read only when the client is built. Later changes to ApiBaseUri,
            // EnableProxy or logging do not affect the cached client.
            if (_client == null)
            {
                var restClientOptions = new RestClientOptions(this.ApplicationSettings.ApiBaseUri);
                if (this.ApplicationSettings.EnableDetailedLogging)
                {
                    Logger.Queue("DEBUG", $"API connection: {this.ApplicationSettings.ApiBaseUri}");
                }
                if (this.ApplicationSettings.EnableProxy)
                {
                    // Requests are routed through a local proxy on port 8888 only when EnableProxy
                    // is set.
                    restClientOptions.Proxy = new WebProxy("http://127.0.0.1:8888");
                }
                // Numbers sent as JSON strings, such as "12", still deserialize into numeric
                // properties.
                var options = new System.Text.Json.JsonSerializerOptions
                {
                    NumberHandling = JsonNumberHandling.AllowReadingFromString
                };
                // Enums are read and written as camel-case names, and integer values are still
                // accepted when reading.
                options.Converters.Add(
                    new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, true));
                _client = new RestClient(restClientOptions, configureSerialization: s => s.UseSystemTextJson(options));
            }

            return _client;
        }

        /// <summary>
        /// Prepare an API request for making, we provide the circuit and the token
        /// </summary>
        /// <param name="relativeUrl">API controller route e.g. Export/TransportationGrid</param>
        /// <param name="accessToken">Token to override for making calls before we store one locally</param>
        /// <param name="method">HTTP method to use for the request</param>
        /// <returns></returns>
        protected virtual RestRequest PrepareRequest(string relativeUrl, string accessToken = null, Method method = Method.Get)
        {
            // User data is read even when a token is passed in, because the licence override
            // header comes from it.
            var userData = this.UserDataManager.GetUserData();
            // A passed-in token is used as it is, so calls such as sign-in can run before a token
            // is stored. Without one, a stored token that is null or blank throws an Unauthorized
            // ApiException.
            if (accessToken == null)
            {
                if (string.IsNullOrWhiteSpace(userData?.ApiAccessToken))
                {
                    throw new ApiException(HttpStatusCode.Unauthorized, "Access token not found");
                }

                accessToken = userData.ApiAccessToken;
            }

            var request = new RestRequest(relativeUrl, method);
            request.AddHeader("Authorization", "bearer " + accessToken);
            // The licence header is sent only when an override is set. Otherwise the service works
            // with the user's own licence.
            if (userData?.LicenceIdOverride != null)
            {
                request.AddHeader("X-SyvetiaLicence",userData.LicenceIdOverride.Value.ToString());
            }
            // A blank or unset app name or version leaves that header out, which is what happens
            // if Initialise was never called.
            if (string.IsNullOrWhiteSpace(this.AppName) == false)
            {
                request.AddOrUpdateHeader("X-Application", this.AppName);
            }
            if (string.IsNullOrWhiteSpace(this.Version) == false)
            {
                request.AddOrUpdateHeader("X-Version", this.Version);
            }

            return request;
        }

        /// <summary>
        /// Base method used to check that a request was successful, applying the correct support for exceptions and error logging
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="response"></param>
        protected virtual void CheckForFailedResponse<T>(RestResponse<ApiResponse<T>> response)
        {
            try
            {
                // The call counts as failed if the transport fails or the envelope reports Success
                // false. Data is read only after IsSuccessful is true.
                if (response.IsSuccessful == false || response.Data.Success == false)
                {
                    var parsedError = ParseErrorMessage(response.Content);
                    if (this.ApplicationSettings.EnableDetailedLogging)
                    {
                        Logger.Queue("ERROR", $"API call for {response.ResponseUri} returned an error response ({response.StatusCode}) - {parsedError}");
                    }
                    // Every exception, including this one, reaches the catch below. It is logged
                    // when detailed logging is on, reported in the background with the whole
                    // response attached, and then rethrown unchanged.
                    throw new ApiException(response.StatusCode, parsedError, response.ErrorException);
                }
            }
            catch (Exception e)
            {
                if (ApplicationSettings.EnableDetailedLogging)
                {
                    Logger.QueueException(e);
                }
                ErrorReporter.ReportExceptionInBackground(e, new Dictionary<string, object> { {"response", response } }, "Failed response received from API call");
                throw;
            }
        }

        /// <summary>
        /// There are several formats we can get for API exceptions, this method parses the expected format out if possible (if not it will just return the object to string which should include content as well)
        /// </summary>
        /// <param name="responseContent"></param>
        /// <returns></returns>
        protected static string ParseErrorMessage(string responseContent)
        {
            // Returns the first known error shape found. Content that is not JSON, or has none of
            // these keys, comes back as the raw content.
            try
            {
                var jObject = JObject.Parse(responseContent);
                if (jObject.TryGetValue("Message", out var value))
                {
                    // Message and ExceptionMessage are joined with a space, for example "Bad
                    // request Id missing".
                    var errorMessage = value.ToObject<string>();
                    if (jObject.TryGetValue("ExceptionMessage", out value))
                    {
                        errorMessage += " " + value.ToObject<string>();
                    }

                    return errorMessage;
                }
                if (jObject.TryGetValue("ErrorMessages", out value))
                {
                    // An ErrorMessages array is joined with ", ", for example ["A","B"] gives "A,
                    // B".
                    var errorMessages = value.ToObject<IEnumerable<string>>();
                    return errorMessages != null ? string.Join(", ", errorMessages) : "Unable to parse error messages";
                }
                if (jObject.TryGetValue("Error", out value) || jObject.TryGetValue("ErrorMessage", out value))
                {
                    return value.ToObject<string>();
                }
            }
            catch
            {
                // Ignored - we just fall through to the default below
            }

            return responseContent;
        }

        /// <summary>
        /// Gets a full list from a paged list of results, iterating through each until we have them all
        /// </summary>
        /// <param name="restClient"></param>
        /// <param name="restRequest"></param>
        /// <param name="listRequest"></param>
        /// <typeparam name="TOut"></typeparam>
        /// <typeparam name="TIn"></typeparam>
        /// <returns></returns>
        protected async Task<IEnumerable<TOut>> GetPagedResults<TOut, TIn>(IRestClient restClient, RestRequest restRequest, TIn listRequest)
            where TIn : BaseListModelRequest
        {
            // The same RestRequest is reused for every page, and only the page number in
            // listRequest changes between calls.
            restRequest.AddJsonBody(listRequest);
            var response = await restClient.ExecuteAsync<ApiResponse<ListModel<TOut>>>(restRequest);
            CheckForFailedResponse(response);
            var list = response.Data.Data;
            var results = list?.Items?.ToList() ?? new List<TOut>();
            // Pages are fetched while CurrentPage < NumberOfPages. With NumberOfPages 3, the first
            // response is page 1, then pages 2 and 3 are requested. A null list stops the loop.
            while (list != null && list.CurrentPage < list.NumberOfPages)
            {
                // The next page number comes from the last response's CurrentPage, not from the
                // page number this loop sent.
                listRequest.Paging.PageNumber = ++list.CurrentPage;
                // AddJsonBody is called again so the body carries the updated page number.
                restRequest.AddJsonBody(listRequest);
                response = await restClient.ExecuteAsync<ApiResponse<ListModel<TOut>>>(restRequest);
                // Any failed page throws, and the results gathered so far are discarded.
                CheckForFailedResponse(response);
                list = response.Data.Data;
                if (list?.Items != null)
                {
                    results.AddRange(list.Items);
                }
            }

            return results;
        }
    }
}
