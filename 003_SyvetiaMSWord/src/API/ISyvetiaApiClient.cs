/*
 * Asynchronous operations against the web API used by the Word add-in: loading widget
 * configuration, fetching chart images and table data for widgets, reading filter choices, saving
 * and listing report templates, and looking up companies, people and plan types. Company and
 * people lookups return id and name pairs, so pickers can treat them alike.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.API.Models.Audits;
using Syvetia.MSWord.API.Models.General;
using Syvetia.MSWord.API.Models.Defects;
using Syvetia.MSWord.API.Models.Reports;
using Syvetia.MSWord.API.Models.Rfis;
using Syvetia.MSWord.API.Models.Time;
using Syvetia.MSWord.API.Widgets;
using Syvetia.Office.Common.API;

namespace Syvetia.MSWord.API
{
    public interface ISyvetiaApiClient
    {
        void Initialise(string appName, string version);
        Task<WidgetConfigurationOptionsModel> GetWidgetConfigurationOptions();
        Task<IEnumerable<BasicReferenceModel<int>>> GetAuditTemplates(Kpi kpiType, List<int> projectIds, bool? includeArchived);
        /// <summary>
        /// The implementation returns decoded image bytes, or an empty array when the response
        /// carries no envelope.
        /// </summary>
        Task<byte[]> GetChartWidget(IGetWidgetRequest request);
        /// <summary>
        /// The implementation appends -table to the request's WidgetUrl when missing, changing the
        /// object the caller passed in.
        /// </summary>
        Task<TableWidgetResponse> GetTableWidget(IGetWidgetRequest request);
        Task<GetIncidentWidgetFiltersResponse> GetIncidentWidgetFilters(GetIncidentWidgetFiltersRequest request);
        Task<GetActivityTrackerWidgetFiltersResponse> GetActivityTrackerWidgetFilters(GetActivityTrackerWidgetFiltersRequest request);

        Task<SaveReportTemplateResponse> SaveTemplate(SaveReportTemplateRequest request);
        Task<List<TemplateSummaryModel>> GetTemplates();

        Task<IEnumerable<BasicReferenceModel<int>>> GetCompaniesWithAudits(GetCompaniesWithAuditsListRequest listRequest);
        Task<IEnumerable<BasicReferenceModel<int>>> GetPeopleWithAudits(GetPeopleWithAuditsListRequest listRequest);
        Task<IEnumerable<BasicReferenceModel<int>>> GetCompaniesWithRfis(GetCompaniesWithRfisListRequest listRequest);
        Task<IEnumerable<BasicReferenceModel<int>>> GetCompaniesWithDefects(GetCompaniesWithDefectsListRequest listRequest);
        Task<List<PlanTypeModel>> GetTimePlanTypes();
        Task<List<DashboardSummaryWidgetModel>> GetDashboardSummaries();
    }
}
