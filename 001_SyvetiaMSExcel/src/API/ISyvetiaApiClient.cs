/*
 * Declares the calls the Excel plugin makes to the server. They post consultant inspection actions
 * and site reports, sync a project's risks and opportunities as at a date, and read or save the
 * default worksheet configuration, after initialising with an app name and version.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syvetia.MSExcel.Models;
using Syvetia.MSExcel.Models.Risks;
using Syvetia.Office.Common.API.Models;

namespace Syvetia.MSExcel.API
{
    public interface ISyvetiaApiClient
    {
        void Initialise(string appName, string version);

        Task UpdateConsultantInspectionsActions(UpdateConsultantInspectionsActionsRequest request);
        Task UpdateConsultantInspectionsSiteReports(UpdateConsultantInspectionsSiteReportsRequest request);

        Task<SyncRiskOrOpportunitiesResponse> UpdateRisks(int projectId, SyncRequestWithAsAtDate<SyncRiskOrOpportunityModel> request);

        Task<List<ExcelWorksheetConfiguration>> GetDefaultConfiguration();
        Task SaveDefaultConfiguration(List<ExcelWorksheetConfiguration> configuration);
    }
}
