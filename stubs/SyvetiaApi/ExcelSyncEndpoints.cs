// Stand-in for the Syvetia web API: the endpoints owned by the Excel R&O/Other Tables helper (only that part edits this file).
// POST consultant-inspections/actions and consultant-inspections/site-reports check the project (one of the licence in
// force) and that the headers and the cell matrix agree in size, then keep the request per project and as-at date
// (state "excel-consultant-inspections"). PATCH projects/{id}/risksopportunities/sync keeps the project's risks and
// opportunities keyed by VendorCode, updating or adding each row, and answers the rows it kept plus a RiskSyncError for
// each row it rejected (state "excel-risks-opportunities"). GET /stand-in/state/{name} shows both read-only for tests.
using SyvetiaApi.ExcelSync;

namespace SyvetiaApi.ExcelSync
{
    public class ConsultantInspectionsRequest
    {
        public int ProjectId { get; set; }
        public DateTime AsAtDate { get; set; }
        public string[] ColumnHeaders { get; set; }
        public string[] RowHeaders { get; set; }
        public List<List<int>> CellMatrix { get; set; }
    }

    /// <summary>The requests kept, by "projectId/yyyy-MM-dd"; a later request for the same project and date replaces it.</summary>
    public class ConsultantInspectionsState
    {
        public Dictionary<string, ConsultantInspectionsRequest> Actions { get; set; } = new Dictionary<string, ConsultantInspectionsRequest>();
        public Dictionary<string, ConsultantInspectionsRequest> SiteReports { get; set; } = new Dictionary<string, ConsultantInspectionsRequest>();
    }

    public enum RiskOrOpportunityType { Risk, Opportunity }

    public enum RiskLikelihood { Unknown, Rare, Unlikely, Possible, Likely, AlmostCertain }

    public enum RiskImpact { Unknown, Negligible, Minor, Moderate, Significant, Massive }

    public enum RiskStatus { Unknown, New, Accepted, Rejected, Resolved }

    public enum RiskAcceptedStatus { Unknown, Active, ClosedOut, Pending }

    public class PersonReference
    {
        public int? Id { get; set; }
        public string VendorCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
    }

    /// <summary>One risk or opportunity as the client sends it (SyncRiskOrOpportunityModel) and as the API keeps it.</summary>
    public class RiskOrOpportunity
    {
        public int Id { get; set; }
        public string VendorCode { get; set; }
        public RiskOrOpportunityType Type { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string Cause { get; set; }
        public RiskLikelihood Likelihood { get; set; }
        public RiskImpact Impact { get; set; }
        public decimal? MinimumPerceivedValue { get; set; }
        public decimal? MaximumPerceivedValue { get; set; }
        public decimal? ExpectedValue { get; set; }
        public string CommentsOrMitigation { get; set; }
        public string MitigationStatus { get; set; }
        public RiskLikelihood ResidualRiskLikelihood { get; set; }
        public RiskImpact ResidualRiskImpact { get; set; }
        public RiskStatus Status { get; set; }
        public RiskAcceptedStatus AcceptedStatus { get; set; }
        public PersonReference CreatedBy { get; set; }
        public int? ExcelRowNumber { get; set; }
        public DateTime? AsAtDate { get; set; }
    }

    public class SyncRisksRequest
    {
        public List<RiskOrOpportunity> Updates { get; set; }
        public DateTime? AsAtDate { get; set; }
    }

    public class RiskSyncError
    {
        public int? Id { get; set; }
        public string VendorCode { get; set; }
        public string Description { get; set; }
        public Dictionary<string, string> Errors { get; set; } = new Dictionary<string, string>();
    }

    public class SyncRisksResponse
    {
        public List<RiskOrOpportunity> RisksOrOpportunities { get; set; } = new List<RiskOrOpportunity>();
        public List<RiskSyncError> Errors { get; set; } = new List<RiskSyncError>();
    }

    /// <summary>The risks and opportunities kept per project id, in the order first received.</summary>
    public class RisksOpportunitiesState
    {
        public int NextId { get; set; } = 1;
        public Dictionary<int, List<RiskOrOpportunity>> Projects { get; set; } = new Dictionary<int, List<RiskOrOpportunity>>();
    }
}

namespace SyvetiaApi
{
    public static class ExcelSyncEndpoints
    {
        public static void Map(WebApplication app, ApiStore store)
        {
            var inspections = store.State("excel-consultant-inspections", () => new ConsultantInspectionsState());
            var risks = store.State("excel-risks-opportunities", () => new RisksOpportunitiesState());

            app.MapPost("consultant-inspections/actions", (HttpRequest request) =>
                SaveConsultantInspections(request, store, inspections.Actions, rowHeadersRequired: true));

            app.MapPost("consultant-inspections/site-reports", (HttpRequest request) =>
                SaveConsultantInspections(request, store, inspections.SiteReports, rowHeadersRequired: false));

            app.MapMethods("projects/{projectId:int}/risksopportunities/sync", new[] { "PATCH" }, (HttpRequest request, int projectId) => Api.CallAsync(request, store, async caller =>
            {
                if (!IsProjectOfLicence(store, projectId, caller))
                {
                    return Api.NotFound($"Project {projectId} was not found in licence {caller.Licence.Id}");
                }

                var sync = await Api.ReadBody<SyncRisksRequest>(request);
                if (sync?.Updates == null)
                {
                    return Api.Invalid("Updates are required");
                }

                var response = new SyncRisksResponse();
                lock (store.Sync)
                {
                    if (!risks.Projects.TryGetValue(projectId, out var kept))
                    {
                        kept = risks.Projects[projectId] = new List<RiskOrOpportunity>();
                    }

                    foreach (var update in sync.Updates)
                    {
                        var error = new RiskSyncError { VendorCode = update.VendorCode, Description = update.Description };
                        if (string.IsNullOrWhiteSpace(update.VendorCode))
                        {
                            error.Errors["VendorCode"] = "A unique id is required";
                        }
                        if (string.IsNullOrWhiteSpace(update.Description))
                        {
                            error.Errors["Description"] = "A description is required";
                        }
                        if (error.Errors.Count > 0)
                        {
                            response.Errors.Add(error);
                            continue;
                        }

                        var existing = kept.FirstOrDefault(r => r.VendorCode == update.VendorCode);
                        update.Id = existing?.Id ?? risks.NextId++;
                        update.AsAtDate = sync.AsAtDate;
                        if (existing != null)
                        {
                            kept[kept.IndexOf(existing)] = update;
                        }
                        else
                        {
                            kept.Add(update);
                        }
                        response.RisksOrOpportunities.Add(update);
                    }
                }

                return Api.Ok(response);
            }));
        }

        private static bool IsProjectOfLicence(ApiStore store, int projectId, ApiCaller caller)
        {
            return store.FindProject(projectId)?.LicenceId == caller.Licence.Id;
        }

        /// <summary>
        /// Each row of the matrix has one value per column header; there is one row header per row (text when the table
        /// has row headers, as the Actions do; the Site Reports send none).
        /// </summary>
        private static Task<IResult> SaveConsultantInspections(HttpRequest request, ApiStore store, Dictionary<string, ConsultantInspectionsRequest> kept, bool rowHeadersRequired)
        {
            return Api.CallAsync(request, store, async caller =>
            {
                var body = await Api.ReadBody<ConsultantInspectionsRequest>(request);
                if (body?.ColumnHeaders == null || body.RowHeaders == null || body.CellMatrix == null)
                {
                    return Api.Invalid("ColumnHeaders, RowHeaders and CellMatrix are required");
                }

                if (!IsProjectOfLicence(store, body.ProjectId, caller))
                {
                    return Api.NotFound($"Project {body.ProjectId} was not found in licence {caller.Licence.Id}");
                }

                if (body.ColumnHeaders.Length == 0 || body.ColumnHeaders.Any(string.IsNullOrWhiteSpace)
                    || (rowHeadersRequired && body.RowHeaders.Any(string.IsNullOrWhiteSpace)))
                {
                    return Api.Invalid("Every header must be text");
                }

                if (body.CellMatrix.Count != body.RowHeaders.Length || body.CellMatrix.Any(row => row == null || row.Count != body.ColumnHeaders.Length))
                {
                    return Api.Invalid($"The cell matrix must have {body.RowHeaders.Length} rows of {body.ColumnHeaders.Length} values");
                }

                lock (store.Sync)
                {
                    kept[$"{body.ProjectId}/{body.AsAtDate:yyyy-MM-dd}"] = body;
                }
                return Api.Ok();
            });
        }
    }
}
