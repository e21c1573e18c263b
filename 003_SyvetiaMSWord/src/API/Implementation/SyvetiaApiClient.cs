/*
 * Implements the API client by building RestSharp requests through PrepareClient and
 * PrepareRequest, sending them, and unwrapping the payload from an ApiResponse envelope after
 * CheckForFailedResponse inspects it. Simple reads send GET requests; widget fetches post the
 * request object as JSON; list lookups hand a POST request and a list request to GetPagedResults.
 * Template saves gzip the serialised JSON before sending. Every request passes through the
 * overridden PrepareRequest, which replaces the Accept header with a versioned vendor media type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.API.Models;
using Syvetia.MSWord.API.Models.Audits;
using Syvetia.MSWord.API.Models.General;
using Syvetia.MSWord.API.Models.Defects;
using Syvetia.MSWord.API.Models.Reports;
using Syvetia.MSWord.API.Models.Rfis;
using Syvetia.MSWord.API.Models.Time;
using Syvetia.MSWord.API.Widgets;
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.API.Implementation;
using Newtonsoft.Json;
using RestSharp;
using StackifyLib;

namespace Syvetia.MSWord.API.Implementation
{
    /// <summary>
    /// Extends the base client with report-builder endpoints; request construction starts in
    /// base.PrepareRequest and is adjusted by the override at the end.
    /// </summary>
    public class SyvetiaApiClient : BaseSyvetiaApiClient, ISyvetiaApiClient
    {
        #region General Widget Methods

        /// <summary>
        /// Fetches the categories and widgets the add-in can offer, passing Version as a query
        /// value; returns null when the envelope or its payload is missing.
        /// </summary>
        public async Task<WidgetConfigurationOptionsModel> GetWidgetConfigurationOptions()
        {
            if (ApplicationSettings.EnableDetailedLogging) 
                Logger.Queue("DEBUG", $"Fetching widget data... (v: {Version})");

            var client = PrepareClient();
            var request = PrepareRequest("widgets/configuration-options")
                .AddParameter("version", Version);
            var apiResponse = await client.ExecuteAsync<ApiResponse<WidgetConfigurationOptionsModel>>(request);
            CheckForFailedResponse(apiResponse);

            // A count of -1 in this log means the list was null, not empty.
            if (ApplicationSettings.EnableDetailedLogging)
                Logger.Queue("DEBUG",
                    $"...widget data fetched successfully (categories: {apiResponse.Data?.Data?.Categories?.Count ?? -1}, widgets: {apiResponse.Data?.Data?.Widgets?.Count ?? -1})");

            return apiResponse.Data?.Data;
        }

        #endregion

        #region Report Widget Methods

        /// <summary>
        /// Wraps the KPI, project ids and archive flag in a list request and lets GetPagedResults
        /// post it with the prepared audits/templates request.
        /// </summary>
        public async Task<IEnumerable<BasicReferenceModel<int>>> GetAuditTemplates(Kpi kpiType,
            List<int> projectIds, bool? includeArchived)
        {
            var restClient = PrepareClient();
            var restRequest = PrepareRequest("audits/templates", 
                method: Method.Post);

            var listRequest = new GetAuditTemplatesListRequest
            {
                KpiType = kpiType,
                ProjectIds = projectIds,
                IncludeArchived = includeArchived
            };

            var templates = await GetPagedResults<BasicReferenceModel<int>, GetAuditTemplatesListRequest>(restClient,
                restRequest, listRequest);
            return templates;
        }

        /// <summary>
        /// Posts the whole request as JSON to WidgetsBasePath/WidgetUrl, e.g. base a and url b give
        /// a/b, and expects the chart as a Base64 string inside the envelope.
        /// </summary>
        public async Task<byte[]> GetChartWidget(IGetWidgetRequest request)
        {
            var client = PrepareClient();

            var widgetRequestUrl = $"{request.WidgetsBasePath}/{request.WidgetUrl}";
            var apiRequest = PrepareRequest(widgetRequestUrl, method: Method.Post);
            apiRequest.AddJsonBody(request);

            var apiResponse = await client.ExecuteAsync<ApiResponse<string>>(apiRequest);
            CheckForFailedResponse(apiResponse);

            // Decodes the Base64 payload into image bytes; when the envelope itself is missing, an
            // empty array is returned instead.
            return apiResponse.Data != null ? Convert.FromBase64String(apiResponse.Data.Data) : new byte[0];
        }

        public async Task<TableWidgetResponse> GetTableWidget(IGetWidgetRequest request)
        {
            var client = PrepareClient();
            // Table endpoints are the chart URL plus -table; the check stops the suffix doubling
            // when the same request object is reused, since the change is written back to the
            // caller's request.
            if (!request.WidgetUrl.EndsWith("-table"))
                request.WidgetUrl += "-table";

            var widgetRequestUrl = $"{request.WidgetsBasePath}/{request.WidgetUrl}";
            
            var apiRequest = PrepareRequest(widgetRequestUrl, method: Method.Post);
            // The body carries the suffixed WidgetUrl, because the suffix is added before the body
            // is attached.
            apiRequest.AddJsonBody(request);

            var apiResponse = await client.ExecuteAsync<ApiResponse<TableWidgetResponse>>(apiRequest);
            CheckForFailedResponse(apiResponse);

            return apiResponse.Data?.Data;
        }

        /// <summary>
        /// Sends a GET with one projectIds query value per id, e.g. ids 4 and 7 give
        /// projectIds=4&amp;projectIds=7; IncludeArchived is sent only when true, so null and false
        /// are treated alike.
        /// </summary>
        public async Task<GetIncidentWidgetFiltersResponse> GetIncidentWidgetFilters(
            GetIncidentWidgetFiltersRequest request)
        {
            var client = PrepareClient();
            var requestUrl = $"{request.WidgetsBasePath}/{request.WidgetUrl}";
            
            var apiRequest = PrepareRequest(requestUrl);
            foreach (var projectId in request.ProjectIds)
                apiRequest.AddQueryParameter("projectIds", projectId);
            if (request.IncludeArchived ?? false)
                apiRequest.AddQueryParameter("IncludeArchived", true);
            
            var apiResponse = await client.ExecuteAsync<ApiResponse<GetIncidentWidgetFiltersResponse>>(apiRequest);
            CheckForFailedResponse(apiResponse);

            // Falls back to an empty response object, so this method does not return null.
            return apiResponse.Data?.Data ?? new GetIncidentWidgetFiltersResponse();
        }

        public async Task<GetActivityTrackerWidgetFiltersResponse> GetActivityTrackerWidgetFilters(
            GetActivityTrackerWidgetFiltersRequest request)
        {
            var client = PrepareClient();
            var requestUrl = $"{request.WidgetsBasePath}/{request.WidgetUrl}";

            var apiRequest = PrepareRequest(requestUrl);
            // AddParameter on a GET request ends up in the query string in RestSharp, repeating
            // projectIds once per id.
            foreach (var projectId in request.ProjectIds)
                apiRequest.AddParameter("projectIds", projectId);

            var apiResponse = await client.ExecuteAsync<ApiResponse<GetActivityTrackerWidgetFiltersResponse>>(apiRequest);
            CheckForFailedResponse(apiResponse);

            return apiResponse.Data?.Data ?? new GetActivityTrackerWidgetFiltersResponse();
        }

        #endregion

        #region Report Templates

        /// <summary>
        /// Serialises the request with Json.NET, gzips the UTF-8 bytes and posts them with a
        /// Content-Encoding gzip header.
        /// </summary>
        public async Task<SaveReportTemplateResponse> SaveTemplate(SaveReportTemplateRequest request)
        {
            var client = PrepareClient();
            var apiRequest = PrepareRequest("reports/templates/save", method: Method.Post);

            // Serialise the request to JSON
            var jsonData = JsonConvert.SerializeObject(request);
            using (var memoryStream = new MemoryStream())
            {
                // Gzip the request to make it smaller
                using (var gzip = new GZipStream(memoryStream, CompressionMode.Compress, true))
                {
                    var encoded = Encoding.UTF8.GetBytes(jsonData);
                    gzip.Write(encoded, 0, encoded.Length);
                }

                // Read only after the GZipStream is disposed, which writes its final block;
                // passing leaveOpen true is what keeps the MemoryStream readable here.
                var gzippedBytes = memoryStream.ToArray();

                // Add the compressed bytes as the request body
                apiRequest.AddParameter("application/json", gzippedBytes, ParameterType.RequestBody);
                // Marks the body as compressed; the content type given on the body parameter stays
                // application/json.
                apiRequest.AddHeader("Content-Encoding", "gzip");
            }

            var apiResponse = await client.ExecuteAsync<ApiResponse<SaveReportTemplateResponse>>(apiRequest);
            CheckForFailedResponse(apiResponse);
            return apiResponse.Data.Data;
        }

        /// <summary>
        /// GETs reports/templates and returns the summary list from the envelope.
        /// </summary>
        public async Task<List<TemplateSummaryModel>> GetTemplates()
        {
            var client = PrepareClient();
            var apiRequest = PrepareRequest("reports/templates");
            var apiResponse = await client.ExecuteAsync<ApiResponse<List<TemplateSummaryModel>>>(apiRequest);
            CheckForFailedResponse(apiResponse);
            return apiResponse.Data.Data;
        }

        #endregion

        #region Audits

        public async Task<IEnumerable<BasicReferenceModel<int>>> GetCompaniesWithAudits(
            GetCompaniesWithAuditsListRequest listRequest)
        {
            var client = PrepareClient();
            var restRequest = PrepareRequest("audit-companies/companies-with-audits", method: Method.Post);

            var companies = await GetPagedResults<BasicReferenceModel<int>, GetCompaniesWithAuditsListRequest>(client,
                restRequest, listRequest);
            return companies;
        }

        /// <summary>
        /// People arrive as PersonModel and are projected to id and FullName pairs, matching the
        /// shape of the company lookups.
        /// </summary>
        public async Task<IEnumerable<BasicReferenceModel<int>>> GetPeopleWithAudits(
            GetPeopleWithAuditsListRequest listRequest)
        {
            var restClient = PrepareClient();
            var restRequest = PrepareRequest("audit-companies/people-with-audits", method: Method.Post);

            var people = await GetPagedResults<PersonModel, GetPeopleWithAuditsListRequest>(restClient,
                restRequest, listRequest);
            // Select is lazy, so the mapping runs when the caller enumerates the result.
            return people.Select(x => new BasicReferenceModel<int> {Id = x.Id, Name = x.FullName});
        }

        #endregion

        #region Rfis

        public async Task<IEnumerable<BasicReferenceModel<int>>> GetCompaniesWithRfis(
            GetCompaniesWithRfisListRequest listRequest)
        {
            var client = PrepareClient();
            var restRequest = PrepareRequest("rfi-companies/companies-with-rfis", method: Method.Post);

            var companies = await GetPagedResults<BasicReferenceModel<int>, GetCompaniesWithRfisListRequest>(client,
                restRequest, listRequest);
            return companies;
        }

        #endregion

        #region Defects

        public async Task<IEnumerable<BasicReferenceModel<int>>> GetCompaniesWithDefects(
            GetCompaniesWithDefectsListRequest listRequest)
        {
            var client = PrepareClient();
            var restRequest = PrepareRequest("defect-companies/companies-with-defects", method: Method.Post);

            var companies = await GetPagedResults<BasicReferenceModel<int>, GetCompaniesWithDefectsListRequest>(client,
                restRequest, listRequest);
            return companies;
        }

        #endregion

        #region Time

        /// <summary>
        /// GETs plantypes and returns the plan type list from the envelope.
        /// </summary>
        public async Task<List<PlanTypeModel>> GetTimePlanTypes()
        {
            var client = PrepareClient();
            var apiRequest = PrepareRequest("plantypes");
            var apiResponse = await client.ExecuteAsync<ApiResponse<List<PlanTypeModel>>>(apiRequest);
            CheckForFailedResponse(apiResponse);
            return apiResponse.Data.Data;
        }

        #endregion

        #region Dashboard Summaries

        public async Task<List<DashboardSummaryWidgetModel>> GetDashboardSummaries()
        {
            var client = PrepareClient();
            var apiRequest = PrepareRequest("widgets/available-dashboard-summaries");
            // ConfigureAwait(false) lets the rest of the method resume off the captured context,
            // such as Word's UI thread; nothing after the await touches UI objects.
            var apiResponse = await client.ExecuteAsync<ApiResponse<List<DashboardSummaryWidgetModel>>>(apiRequest)
                .ConfigureAwait(false);
            CheckForFailedResponse(apiResponse);
            return apiResponse.Data.Data;
        }

        #endregion

        /// <summary>
        /// Every call in this client goes through this override; accessToken and method pass to the
        /// base unchanged.
        /// </summary>
        protected override RestRequest PrepareRequest(string relativeUrl, string accessToken = null,
            Method method = Method.Get)
        {
            var request = base.PrepareRequest(relativeUrl, accessToken, method);
            // Replaces any Accept header set by the base class with a vendor media type, e.g.
            // version 2 gives application/vnd.syvetia.reportbuilder.v2+json.
            request.AddOrUpdateHeader("Accept", $"application/vnd.syvetia.reportbuilder.v{Version}+json");
            return request;
        }
    }
}
