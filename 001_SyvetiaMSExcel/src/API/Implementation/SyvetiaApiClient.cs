/*
 * Sends the Excel plugin's requests to the server through RestSharp, on top of the shared base
 * client. Each call builds a client and a request, executes it, and passes the response through a
 * failure check. That check reports any error through the injected ErrorReporter and then rethrows
 * it. Every request carries an Accept header naming the plugin's versioned media type. Calls that
 * return data read it from the Data property of the ApiResponse envelope.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syvetia.MSExcel.API;
using Syvetia.MSExcel.Models;
using Syvetia.MSExcel.Models.Risks;
using Syvetia.MSExcel.Monitoring;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.API.Implementation;
using Syvetia.Office.Common.API.Models;
using RestSharp;
using Unity;

namespace Syvetia.MSExcel.API.Implementation
{
    public partial class SyvetiaApiClient : BaseSyvetiaApiClient, ISyvetiaApiClient
    {
        /// <summary>
        /// Set by Unity property injection. Both failure checks and GetDefaultConfiguration call it
        /// without a null check, so it must be injected before any API call.
        /// </summary>
        [Dependency] public IErrorReporter ErrorReporter { get; set; }
        #region API Operations

        public async Task UpdateConsultantInspectionsActions(UpdateConsultantInspectionsActionsRequest request)
        {
            var client = this.PrepareClient();
            // Posts the request object as the JSON body; only the status of the reply is checked,
            // and its body is not read.
            var req = this.PrepareRequest($"consultant-inspections/actions", method: Method.Post)
                .AddJsonBody(request);

            var response = await client.ExecuteAsync(req);
            this.CheckForFailedResponse(response);
        }

        public async Task UpdateConsultantInspectionsSiteReports(UpdateConsultantInspectionsSiteReportsRequest request)
        {
            var client = this.PrepareClient();
            var req = this.PrepareRequest($"consultant-inspections/site-reports", method: Method.Post)
                .AddJsonBody(request);

            var response = await client.ExecuteAsync(req);
            this.CheckForFailedResponse(response);
        }

        /// <summary>
        /// Replaces any Accept header the base request carries with the vendor media type. With
        /// Version 2 the header reads application/vnd.syvetia.excelplugin.v2+json.
        /// </summary>
        protected override RestRequest PrepareRequest(string relativeUrl, string accessToken = null, Method method = Method.Get)
        {
            var request = base.PrepareRequest(relativeUrl, accessToken, method);
            request.AddOrUpdateHeader("Accept", $"application/vnd.syvetia.excelplugin.v{Version}+json");
            return request;
        }

        #endregion


        #region Helper methods

        /// <summary>
        /// Wraps the base check so that a failure is reported in the background with the whole
        /// response as custom data. The bare throw keeps the original exception and stack trace for
        /// the caller.
        /// </summary>
        protected override void CheckForFailedResponse<T>(RestResponse<ApiResponse<T>> response)
        {
            try
            {
                base.CheckForFailedResponse<T>(response);
            }
            catch (Exception ex)
            {
                ErrorReporter.ReportExceptionInBackground(ex, new Dictionary<string, object> { { "response", response } }, "Failed response received from API call");
                throw;
            }
        }

        /// <summary>
        /// Checks a response without using a typed envelope. A non-success response becomes an
        /// ApiException whose message is the error parsed from the body or, failing that, the
        /// status code name, e.g. NotFound for a 404. The catch then reports that exception, or any
        /// exception thrown while parsing, and rethrows it.
        /// </summary>
        private void CheckForFailedResponse(RestResponse response)
        {
            try
            {
                if (!response.IsSuccessful)
                {
                    var statusCode = response.StatusCode;
                    var msg = BaseSyvetiaApiClient.ParseErrorMessage(response.Content) ?? response.StatusCode.ToString();
                    throw new ApiException(statusCode, msg, response.ErrorException);
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.ReportExceptionInBackground(ex, new Dictionary<string, object> { { "response", response } }, "Failed response received from API call");
                throw;
            }
        }


        #endregion

        #region ISyvetiaApiClient Members

        /// <summary>
        /// PATCHes the sync request to a URL such as projects/42/risksopportunities/sync and
        /// returns the payload held inside the response envelope.
        /// </summary>
        public async Task<SyncRiskOrOpportunitiesResponse> UpdateRisks(int projectId, SyncRequestWithAsAtDate<SyncRiskOrOpportunityModel> request)
        {
            var client = this.PrepareClient();
            var url = $"projects/{projectId}/risksopportunities/sync";
            var req = this.PrepareRequest(url, method: Method.Patch).AddJsonBody(request);

            // ConfigureAwait(false) lets the rest of the method run without returning to the
            // caller's synchronization context.
            var response = await client.ExecuteAsync<ApiResponse<SyncRiskOrOpportunitiesResponse>>(req).ConfigureAwait(false);

            // The cast selects the private non-generic overload, which looks only at IsSuccessful
            // and the body's error message.
            this.CheckForFailedResponse((RestResponse)response);

            return response.Data.Data;
        }

        /// <summary>
        /// The server sends the configuration as a JSON string inside the envelope, so the string
        /// is deserialised a second time here into worksheet configurations.
        /// </summary>
        public async Task<List<ExcelWorksheetConfiguration>> GetDefaultConfiguration()
        {
            var client = this.PrepareClient();
            var req = this.PrepareRequest("excel/configuration");

            var response = await client.ExecuteAsync<ApiResponse<String>>(req).ConfigureAwait(false);

            this.CheckForFailedResponse((RestResponse)response);

            // An empty or whitespace string leaves this empty list as the result.
            var result = new List<ExcelWorksheetConfiguration>();
            if (!String.IsNullOrWhiteSpace(response.Data.Data))
            {
                try
                {
                    result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ExcelWorksheetConfiguration>>(response.Data.Data);
                }
                catch (Exception ex)
                {
                    // Malformed configuration JSON is reported in the background and swallowed, so
                    // the caller gets the empty list instead of an exception.
                    this.ErrorReporter.ReportExceptionInBackground(ex, null, "Error deserialising default configuration");
                }
            }

            return result;
        }

        #endregion
    }
}
