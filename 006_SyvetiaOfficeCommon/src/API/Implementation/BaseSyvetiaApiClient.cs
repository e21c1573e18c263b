/*
 * Base for API clients. It builds one shared REST client from application settings and prepares
 * requests that carry the bearer token, a licence override and application headers. Failed
 * responses are logged, reported and turned into ApiException. A subclass call takes a client from
 * PrepareClient and a request from PrepareRequest, executes it, then passes the response to
 * CheckForFailedResponse; GetPagedResults wraps that sequence for multi-page lists. The three
 * dependencies are property-injected by Unity, so they stay null until the container builds the
 * instance.
 */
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
using RestSharp.Serializers;
using RestSharp.Serializers.Json;
using StackifyLib;
using Unity;

namespace Syvetia.Office.Common.API.Implementation
{
    public abstract class BaseSyvetiaApiClient
    {
        /// <summary>
        /// Static, so every instance and subclass shares one client, built on the first
        /// PrepareClient call; later settings changes never rebuild it.
        /// </summary>
        private static RestClient _client;

        protected string Version;
        protected string AppName;

        [Dependency]
        public IUserDataManager UserDataManager { get; set; }

        [Dependency]
        public IApplicationSettings ApplicationSettings { get; set; }

        [Dependency]
        public IErrorReporter ErrorReporter { get; set; }

        public void Initialise(string appName, string version)
        {
            AppName = appName;
            Version = version;
        }

        protected virtual RestClient PrepareClient()
        {
            if (_client == null)
            {
                var uri = ApplicationSettings.ApiBaseUri;

                var options = new RestClientOptions(uri);

                if (ApplicationSettings.EnableDetailedLogging)
                {
                    Logger.Queue("DEBUG", $"API connection: {ApplicationSettings.ApiBaseUri}");
                }

                if (ApplicationSettings.EnableProxy)
                {
                    options.Proxy = new WebProxy("http://127.0.0.1:8888");
                }

                // Lets numeric properties read values sent as JSON strings, e.g. "42" reads as 42.
                var serializerOptions = new JsonSerializerOptions
                {
                    NumberHandling = JsonNumberHandling.AllowReadingFromString
                };
                // Enums travel as camelCase names; the true argument also accepts integer values.
                serializerOptions.Converters.Add(new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, true));
                
                _client = new RestClient(options, configureSerialization: s =>
                {
                    s.UseSystemTextJson(serializerOptions);
                });
            }
            
            return _client;
        }

        /// <summary>
        /// A passed accessToken is used as given. Null falls back to the stored ApiAccessToken, and
        /// a missing or blank stored token throws Unauthorized before any request exists.
        /// </summary>
        protected virtual RestRequest PrepareRequest(string relativeUrl, string accessToken = null, Method method = Method.Get)
        {
            var userData = UserDataManager.GetUserData();

            if (accessToken == null)
            {
                if (string.IsNullOrWhiteSpace(userData?.ApiAccessToken))
                {
                    throw new ApiException(HttpStatusCode.Unauthorized, "Access token not found");
                }

                accessToken = userData.ApiAccessToken;
            }
            
            var request = new RestRequest(relativeUrl, method);
            request.AddHeader("Authorization", $"bearer {accessToken}");

            // User data is read even when a token is passed, so a stored licence override is still
            // sent.
            if (userData?.LicenceIdOverride != null)
            {
                request.AddHeader("X-SyvetiaLicence", userData.LicenceIdOverride.Value.ToString());
            }

            // A blank AppName or Version, as before Initialise, leaves that header off.
            if (!string.IsNullOrWhiteSpace(AppName))
            {
                request.AddOrUpdateHeader("X-Application", AppName);
            }

            if (!string.IsNullOrWhiteSpace(Version))
            {
                request.AddOrUpdateHeader("X-Version", Version);
            }

            return request;
        }

        /// <summary>
        /// A response fails when the HTTP call did not succeed or the wrapper's Success flag is
        /// false; the transport exception becomes the inner exception.
        /// </summary>
        protected virtual void CheckForFailedResponse<T>(RestResponse<ApiResponse<T>> response)
        {
            try
            {
                if (!response.IsSuccessful || !response.Data.Success)
                {
                    var errorMessage = ParseErrorMessage(response.Content);

                    if (ApplicationSettings.EnableDetailedLogging)
                    {
                        Logger.Queue("ERROR", $"API call for {response.ResponseUri} returned an error response ({response.StatusCode}) - {errorMessage}");
                    }

                    throw new ApiException(response.StatusCode, errorMessage, response.ErrorException);
                }
            }
            catch (System.Exception ex)
            {
                // Whatever the try throws, the ApiException included, is logged when detailed
                // logging is on, reported in the background with the response attached, then
                // rethrown unchanged.
                if (ApplicationSettings.EnableDetailedLogging)
                {
                    Logger.QueueException(ex);
                }
                
                ErrorReporter.ReportExceptionInBackground(ex, new Dictionary<string, object> { { "response", response } }, "Failed response received from API call");

                throw;
            }
        }

        protected static string ParseErrorMessage(string responseContent)
        {
            try
            {
                var token = JObject.Parse(responseContent);

                // Keys are tried in a fixed order. With Message present, ExceptionMessage is
                // appended after a space: {"Message":"Bad","ExceptionMessage":"Id missing"} gives
                // "Bad Id missing".
                if (token.TryGetValue("Message", out var errorToken))
                {
                    var message = errorToken.ToObject<string>();

                    if (token.TryGetValue("ExceptionMessage", out errorToken))
                    {
                        message += $" {errorToken.ToObject<string>()}";
                    }

                    return message;
                }

                if (token.TryGetValue("ErrorMessages", out errorToken))
                {
                    var messages = errorToken.ToObject<IEnumerable<string>>();

                    // ["Name required","Date invalid"] becomes "Name required, Date invalid"; a
                    // JSON null list gives the fixed fallback text.
                    return messages != null ? string.Join(", ", messages) : "Unable to parse error messages";
                }

                if (token.TryGetValue("Error", out errorToken) || token.TryGetValue("ErrorMessage", out errorToken))
                {
                    return errorToken.ToObject<string>();
                }
            }
            catch
            {
                // Ignore
            }

            // Reached when the body fails to parse as a JSON object or has none of the keys, so
            // the raw content, possibly null or empty, is returned.
            return responseContent;
        }

        /// <summary>
        /// Requests pages until the returned CurrentPage reaches NumberOfPages and concatenates
        /// items in page order. listRequest.Paging must be set whenever more than one page exists.
        /// </summary>
        protected async Task<IEnumerable<TOut>> GetPagedResults<TOut, TIn>(IRestClient restClient, RestRequest restRequest, TIn listRequest)
            where TIn : BaseListModelRequest
        {
            restRequest.AddJsonBody(listRequest);
            var response = await restClient.ExecuteAsync<ApiResponse<ListModel<TOut>>>(restRequest);

            CheckForFailedResponse(response);

            var listModel = response.Data.Data;

            // A first page with no data or no items yields an empty list, never null.
            var items = listModel?.Items?.ToList() ?? new List<TOut>();

            // Example: CurrentPage 1 of 3 requests pages 2 and 3; the page-3 response reports 3 of
            // 3 and ends the loop. A null page model also ends it.
            while (listModel != null && listModel.CurrentPage < listModel.NumberOfPages)
            {
                // The next page is the response's CurrentPage plus one; the same request is reused
                // with the body re-added.
                listRequest.Paging.PageNumber = ++listModel.CurrentPage;

                restRequest.AddJsonBody(listRequest);
                response = await restClient.ExecuteAsync<ApiResponse<ListModel<TOut>>>(restRequest);

                CheckForFailedResponse(response);

                listModel = response.Data.Data;

                if (listModel?.Items != null)
                {
                    items.AddRange(listModel.Items);
                }
            }

            return items;
        }
    }
}
