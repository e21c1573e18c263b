// Stand-in for the Syvetia web API: the endpoints owned by the Word categories helper (only that part edits this file).
// The Word report's widget categories Audits, HSE events, Defects, Time (with the activity tracker), RFIs, Cost and General:
// their catalogue entries (appended by WordEndpoints' GET widgets/configuration-options), the lists their options panels load,
// and each widget computed from the records of seed/word-categories.json and the request's filters. Tables answer
// TableWidgetResponse (without Justification/VerticalAlignment); charts answer a base64 PNG drawn from the computed numbers.
// Every widget request received is kept, through WordEndpoints.ReadWidgetRequest, in the state "word-requests".
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SyvetiaApi
{
    /// <summary>
    /// Map loads the seed once, falling back to an empty one when none is found, and every route it
    /// registers works on that same instance. For each request, CreateContext builds a Context
    /// holding the caller's visible projects (from WordEndpoints.WidgetProjects) and the licence
    /// company. Each Filter helper first checks a record's project against that Context, and most
    /// also check the report period, before applying the category's own filters. Routes are mapped
    /// once per distinct UrlPath, so the first widget with a path supplies Compute for every widget
    /// that shares it. Overdue tests compare the due date with the completion date, or with today
    /// while the item is open, so the results for open items change from day to day.
    /// </summary>
    public class WordCategorySeed
    {
        public List<SeedCompany> Companies { get; set; } = new List<SeedCompany>();
        public List<WordPerson> People { get; set; } = new List<WordPerson>();
        public List<WordAuditTemplate> AuditTemplates { get; set; } = new List<WordAuditTemplate>();
        public List<WordAudit> Audits { get; set; } = new List<WordAudit>();
        public List<WordIncidentCategory> IncidentCategories { get; set; } = new List<WordIncidentCategory>();
        public List<WordIncident> Incidents { get; set; } = new List<WordIncident>();
        public List<WordDefect> Defects { get; set; } = new List<WordDefect>();
        public List<WordRfi> Rfis { get; set; } = new List<WordRfi>();
        public List<WordPlanType> PlanTypes { get; set; } = new List<WordPlanType>();
        public List<WordTask> Tasks { get; set; } = new List<WordTask>();
        public List<SeedCompany> Trades { get; set; } = new List<SeedCompany>();
        public List<WordActivity> Activities { get; set; } = new List<WordActivity>();
        public List<WordCost> Costs { get; set; } = new List<WordCost>();
        public List<WordDashboardSummary> DashboardSummaries { get; set; } = new List<WordDashboardSummary>();
    }

    public class WordPerson
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int CompanyId { get; set; }
    }

    /// <summary>A licence template (ProjectId null) or a project's copy of one (LicenceTemplateId set).</summary>
    public class WordAuditTemplate
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public WordKpi Kpi { get; set; }
        public int? ProjectId { get; set; }
        public int? LicenceTemplateId { get; set; }
    }

    public class WordAudit
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public int TemplateId { get; set; }
        public int CompanyId { get; set; }
        public int PersonId { get; set; }
        public DateTime Date { get; set; }
        public bool Locked { get; set; }
        public int Questions { get; set; }
        public int Compliant { get; set; }
        public int OpenQuestions { get; set; }
    }

    public class WordIncidentCategory
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<WordIncidentCategory> SubCategories { get; set; } = new List<WordIncidentCategory>();
    }

    public class WordIncident
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public DateTime Date { get; set; }
        public int SubcategoryId { get; set; }
        public int CauseId { get; set; }
        public int SubcontractorId { get; set; }
        public bool Closed { get; set; }
        public string Description { get; set; }
        public string AgencyName { get; set; }
        public string Conclusions { get; set; }
        public string ContributingFactors { get; set; }
        public string FurtherActions { get; set; }
        public string PeopleAspects { get; set; }
        public string PersonResponsibleName { get; set; }
    }

    public class WordDefect
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public DateTime Raised { get; set; }
        public DateTime Due { get; set; }
        public DateTime? Closed { get; set; }
        public int AssignedToCompanyId { get; set; }
    }

    public class WordRfi
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public string Number { get; set; }
        public string Subject { get; set; }
        public int FromCompanyId { get; set; }
        public int ToCompanyId { get; set; }
        public DateTime Raised { get; set; }
        public DateTime Due { get; set; }
        public DateTime? Closed { get; set; }
    }

    public class WordPlanType
    {
        public int Id { get; set; }
        public string PlanTypeName { get; set; }
    }

    public class WordTask
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public string Name { get; set; }
        public DateTime Start { get; set; }
        public DateTime TargetFinish { get; set; }
        public DateTime ContractFinish { get; set; }
        public DateTime? ActualFinish { get; set; }
        public int PercentComplete { get; set; }
        public bool Critical { get; set; }
        public bool Milestone { get; set; }
        public int? PlanTypeId { get; set; }
    }

    public class WordActivity
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public string Reference { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public int? CompanyId { get; set; }
        public int? TradeId { get; set; }
        public string ConsultantDiscipline { get; set; }
        public DateTime Due { get; set; }
        public DateTime? Completed { get; set; }
    }

    public class WordCost
    {
        public int ProjectId { get; set; }
        public DateTime Date { get; set; }
        public string Trade { get; set; }
        public decimal ContractBudget { get; set; }
        public decimal TargetBudget { get; set; }
        public decimal Actual { get; set; }
    }

    /// <summary>A summary widget of a licence's dashboard; Source names the records it counts (audits, incidents, defects, rfis).</summary>
    public class WordDashboardSummary
    {
        public int LicenceId { get; set; }
        public int DashboardId { get; set; }
        public string DashboardName { get; set; }
        public int WidgetId { get; set; }
        public string WidgetTitle { get; set; }
        public string Source { get; set; }
    }

    // The client's enums, read from camelCase names or numbers.
    public enum WordKpi { Time = 0, Cost = 1, Hse = 2, Quality = 3, Relationships = 4 }
    public enum WordAuditStatus { Open = 0, Locked = 1, All = 2 }
    public enum WordIncidentStatus { Open = 0, Closed = 1, All = 2 }
    public enum WordDefectStatus { All = 0, Open = 1, Closed = 3 }
    public enum WordTimeliness { All = 0, OnTime = 1, Overdue = 2, Pending = 3, Unset = All }
    public enum WordRfiStatus { All = -1, Open = 0, Closed = 1 }
    public enum WordRfiDirection { Sent = 0, Received = 1, All = 2 }
    public enum WordProgramType { Target = 0, Contract = 1 }
    public enum WordActivityStatus { All = 0, InProgress = 1, Completed = 2 }

    /// <summary>The union of the client's GetXxxWidgetRequest bodies and the panels' list requests.</summary>
    public class WordCategoryRequest : WordWidgetRequest
    {
        public PagingParameters Paging { get; set; } = new PagingParameters();
        public WordKpi? KpiType { get; set; }
        // Audits
        public int? TemplateId { get; set; }
        public int? LicenceTemplateId { get; set; }
        public WordAuditStatus? AuditStatus { get; set; }
        public int? PersonId { get; set; }
        public int? SubcontractorId { get; set; }
        public int? CompanyId { get; set; }
        public bool? OnlyAuditsWithOpenQuestions { get; set; }
        public bool? IncludeProjectsWithoutAudits { get; set; }
        // Incidents, defects, RFIs and the activity tracker share Status and Timeliness, read per category
        public JsonElement? Status { get; set; }
        public WordTimeliness? Timeliness { get; set; }
        public List<int> CauseIds { get; set; }
        public List<int> SubcategoryIds { get; set; }
        public List<int> SubcontractorIds { get; set; }
        public bool? ExcludeLicenceCompany { get; set; }
        public List<string> OptionalProperties { get; set; }
        public int? AssignedToCompanyId { get; set; }
        public int? OrderBy { get; set; }
        public WordRfiDirection? Direction { get; set; }
        public int? SentToCompanyId { get; set; }
        // Time and cost
        public bool? CriticalTasksOnly { get; set; }
        public WordProgramType? ProgramType { get; set; }
        public int CriticalOrFinishVariance { get; set; }
        public int MilestoneStatus { get; set; }
        public int? PlanTypeId { get; set; }
        public bool? ShowMilestonesOnly { get; set; }
        public bool? ShowTasksForDatePeriodOnly { get; set; }
        public string Category { get; set; }
        public List<string> References { get; set; }
        public List<string> ConsultantDisciplines { get; set; }
        public List<int> TradeIds { get; set; }
        public List<int> CompanyIds { get; set; }
        // General
        public int SummaryDashboardId { get; set; }
        public int SummaryWidgetId { get; set; }

        public T StatusAs<T>() where T : struct, Enum
        {
            if (Status == null || Status.Value.ValueKind == JsonValueKind.Null)
            {
                return default;
            }

            return Status.Value.ValueKind == JsonValueKind.Number
                ? (T)Enum.ToObject(typeof(T), Status.Value.GetInt32())
                : Enum.Parse<T>(Status.Value.GetString(), true);
        }

        public bool HasStatus => Status != null && Status.Value.ValueKind != JsonValueKind.Null;
    }

    public static class WordCategoryEndpoints
    {
        /// <summary>One catalogue entry and the function that computes it: a table (rows) or a chart (bars).</summary>
        private class Widget
        {
            public int Id;
            public string Name;
            public int Category;
            public WordKpi? Kpi;
            public int FilterType;
            public string UrlPath;
            public string Thumbnail;
            public bool IsTable;
            public bool IsSingleProject;
            public JsonArray Options = new JsonArray();
            public Func<Context, object> Compute;
        }

        /// <summary>What a computation needs: the seed, the caller's licence, its projects after the project filters, the request.</summary>
        private class Context
        {
            public WordCategorySeed Seed;
            public ApiStore Store;
            public ApiCaller Caller;
            public WordCategoryRequest Request;
            public Dictionary<int, SeedProject> Projects;
            public SeedCompany LicenceCompany;

            public bool InProject(int projectId) => Projects.ContainsKey(projectId);
            public string ProjectName(int projectId) => Projects[projectId].Name;
            public bool InPeriod(DateTime date) => WordEndpoints.InPeriod(date, Request);
            public string CompanyName(int? id) => Store.Companies.Concat(Seed.Companies).FirstOrDefault(c => c.Id == id)?.Name ?? "";
        }

        private static readonly List<Widget> Widgets = new List<Widget>
        {
            new Widget { Id = 61, Name = "Audits by Project", Category = 2, Kpi = WordKpi.Hse, FilterType = 1, UrlPath = "audits-by-project", Thumbnail = "audits_by_project", IsTable = true, Options = { LimitOption(), OpenQuestionsOption() }, Compute = AuditsByProject },
            new Widget { Id = 62, Name = "Audits by Project", Category = 3, Kpi = WordKpi.Quality, FilterType = 1, UrlPath = "audits-by-project", Thumbnail = "audits_by_project", IsTable = true, Options = { LimitOption(), OpenQuestionsOption() }, Compute = AuditsByProject },
            new Widget { Id = 63, Name = "Audits by Template", Category = 2, Kpi = WordKpi.Hse, FilterType = 1, UrlPath = "audits-by-template", Thumbnail = "audits_by_template", Compute = AuditsByTemplate },
            new Widget { Id = 108, Name = "Company Accreditation Report", Category = 2, Kpi = WordKpi.Hse, FilterType = 1, UrlPath = "company-accreditation-audits-table", Thumbnail = "audit_list_statistics_for_licence", IsTable = true, Options = { LimitOption() }, Compute = AuditsByProject },
            new Widget { Id = 51, Name = "HSE Event Summary List", Category = 2, Kpi = WordKpi.Hse, FilterType = 2, UrlPath = "list-of-incidents", Thumbnail = "incidents_portfolio_list", IsTable = true, Compute = IncidentList },
            new Widget { Id = 84, Name = "Aggregate Events by Category", Category = 2, Kpi = WordKpi.Hse, FilterType = 2, UrlPath = "aggregate-incidents-by-category", Thumbnail = "aggregate_incidents_by_category", Compute = IncidentsByCategory },
            new Widget { Id = 70, Name = "Overdue v On Time Defects by Company", Category = 3, Kpi = WordKpi.Quality, FilterType = 4, UrlPath = "overdue-v-on-time-defects-by-company", Thumbnail = "overdue_v_on_time_defects_by_company", Compute = DefectsTimelinessChart },
            new Widget { Id = 79, Name = "Raised v Closed Defects by Company", Category = 3, Kpi = WordKpi.Quality, FilterType = 4, UrlPath = "raised-v-closed-defects-by-company-table", Thumbnail = "defect_close_rates_by_company", IsTable = true, Options = { Option("OrderBy", "Order companies by", ("Company name", null, true), ("Most defects raised", 1, false)) }, Compute = DefectsByCompany },
            new Widget { Id = 58, Name = "Task List", Category = 0, Kpi = WordKpi.Time, FilterType = 3, UrlPath = "project-time-task-list", Thumbnail = "project_time_task_list", IsTable = true, IsSingleProject = true, Options = { Option("ShowMilestonesOnly", "Tasks to show", ("All tasks", null, true), ("Milestones only", true, false)), Option("ShowTasksForDatePeriodOnly", "Dates", ("All dates", null, true), ("Only tasks in the report period", true, false)) }, Compute = TaskList },
            new Widget { Id = 48, Name = "Time Summary by Projects", Category = 0, Kpi = WordKpi.Time, FilterType = 3, UrlPath = "time-summary-by-projects", Thumbnail = "project_summary", IsTable = true, Compute = TimeSummaryByProjects },
            new Widget { Id = 96, Name = "Catch Up and Bear", Category = 0, Kpi = WordKpi.Time, FilterType = 3, UrlPath = "catch-up-and-bear", Thumbnail = "time_progress_chart_widget", Compute = CatchUpAndBear },
            new Widget { Id = 105, Name = "Activity Tracker Summary", Category = 0, Kpi = WordKpi.Time, FilterType = 5, UrlPath = "activity-tracker-summary-table", Thumbnail = "list_view_widget", IsTable = true, Compute = ActivityTrackerSummary },
            new Widget { Id = 66, Name = "RFI Status", Category = 4, Kpi = WordKpi.Relationships, FilterType = 0, UrlPath = "rfi-status", Thumbnail = "rfi_status", Compute = RfiStatusChart },
            new Widget { Id = 67, Name = "RFI List", Category = 4, Kpi = WordKpi.Relationships, FilterType = 0, UrlPath = "rfi-list", Thumbnail = "rfi_list", IsTable = true, Compute = RfiList },
            new Widget { Id = 130, Name = "Cost Trade Summary", Category = 1, Kpi = WordKpi.Cost, FilterType = 0, UrlPath = "cost-trade-summary-table", Thumbnail = "cost_trade_summary_table", IsTable = true, Options = { Option("ProgramType", "Budget", ("Contract", 1, true), ("Target", 0, false)) }, Compute = CostTradeSummary },
            new Widget { Id = 131, Name = "Cost Cashflow", Category = 1, Kpi = WordKpi.Cost, FilterType = 0, UrlPath = "cost-cashflow", Thumbnail = "cost_cashflow_summary_table", Compute = CostCashflow },
            new Widget { Id = 114, Name = "Dashboard Summary", Category = 13, Kpi = null, FilterType = 0, UrlPath = "dashboard-summary-table", Thumbnail = "metric_widgets", IsTable = true, Options = { LimitOption() }, Compute = DashboardSummary }
        };

        private static readonly (string Name, int Category, WordKpi? Kpi)[] Categories =
        {
            ("Time", 0, WordKpi.Time), ("Cost", 1, WordKpi.Cost), ("HSE", 2, WordKpi.Hse), ("Quality", 3, WordKpi.Quality),
            ("RFIs", 4, WordKpi.Relationships), ("General", 13, null)
        };

        public static void Map(WebApplication app, ApiStore store)
        {
            var seed = store.LoadSeed<WordCategorySeed>("word-categories") ?? new WordCategorySeed();
            WordEndpoints.CatalogueCategories.AddRange(Categories.Select(c => new JsonObject { ["Name"] = c.Name, ["WidgetCategory"] = c.Category, ["Kpi"] = (int?)c.Kpi }));
            WordEndpoints.CatalogueWidgets.AddRange(Widgets.Select(w => WordEndpoints.Widget(w.Id, w.Name, w.Category, w.FilterType, w.UrlPath,
                "img/" + w.Thumbnail + ".png", w.IsSingleProject, (int?)w.Kpi, w.Options)));

            foreach (var urlPath in Widgets.Select(w => w.UrlPath).Distinct())
            {
                // The client appends "-table" to a table widget's path when it lacks it.
                var widget = Widgets.First(w => w.UrlPath == urlPath);
                var path = widget.IsTable && !urlPath.EndsWith("-table") ? urlPath + "-table" : urlPath;
                app.MapPost("widgets/" + path, (HttpRequest request) => Api.CallAsync(request, store, async caller =>
                {
                    // Widgets sharing a path (HSE and Quality audits by project) differ by KpiType only.
                    var body = await WordEndpoints.ReadWidgetRequest<WordCategoryRequest>(request, store, path);
                    return Api.Ok(widget.Compute(CreateContext(seed, store, caller, body)));
                }));
            }

            app.MapPost("audits/templates", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var context = CreateContext(seed, store, caller, await Api.ReadBody<WordCategoryRequest>(request));
                // One project: that project's own templates; otherwise the licence templates.
                var templates = context.Request.ProjectIds?.Count == 1
                    ? seed.AuditTemplates.Where(t => t.ProjectId == context.Request.ProjectIds[0])
                    : seed.AuditTemplates.Where(t => t.ProjectId == null && seed.AuditTemplates.Any(p => p.LicenceTemplateId == t.Id && context.InProject(p.ProjectId.Value)));
                var list = templates.Where(t => t.Kpi == context.Request.KpiType).OrderBy(t => t.Name).Select(t => new { t.Id, t.Name });
                return Api.Ok(Api.Page(list, context.Request.Paging.PageNumber));
            }));

            app.MapPost("audit-companies/companies-with-audits", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var context = CreateContext(seed, store, caller, await Api.ReadBody<WordCategoryRequest>(request));
                var companies = FilterAudits(context, personAndCompany: false).Select(a => a.CompanyId).Distinct()
                    .Select(id => new { Id = id, Name = context.CompanyName(id) }).OrderBy(c => c.Name);
                return Api.Ok(Api.Page(companies, context.Request.Paging.PageNumber));
            }));

            app.MapPost("audit-companies/people-with-audits", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var context = CreateContext(seed, store, caller, await Api.ReadBody<WordCategoryRequest>(request));
                var personIds = FilterAudits(context, personAndCompany: false).Where(a => a.CompanyId == context.Request.CompanyId).Select(a => a.PersonId).ToHashSet();
                var people = seed.People.Where(p => personIds.Contains(p.Id)).OrderBy(p => p.LastName).Select(p => new { p.Id, p.FirstName, p.LastName });
                return Api.Ok(Api.Page(people, context.Request.Paging.PageNumber));
            }));

            app.MapGet("widgets/incident-filters", (HttpRequest request) => Api.Call(request, store, caller =>
            {
                var context = CreateContext(seed, store, caller, QueryRequest(request));
                var incidents = seed.Incidents.Where(i => context.InProject(i.ProjectId)).ToList();
                return Api.Ok(new
                {
                    Categories = seed.IncidentCategories,
                    Subcontractors = incidents.Select(i => i.SubcontractorId).Distinct().Select(id => new { Id = id, Name = context.CompanyName(id) }).OrderBy(c => c.Name),
                    IncidentStatuses = Enum.GetValues<WordIncidentStatus>().Select(s => new { Id = (int)s, Name = s.ToString() })
                });
            }));

            app.MapGet("widgets/activity-tracker-filters", (HttpRequest request) => Api.Call(request, store, caller =>
            {
                var context = CreateContext(seed, store, caller, QueryRequest(request));
                var activities = seed.Activities.Where(a => context.InProject(a.ProjectId)).ToList();
                return Api.Ok(new
                {
                    Categories = activities.Select(a => a.Category).Distinct().OrderBy(c => c),
                    References = activities.Select(a => a.Reference).Distinct().OrderBy(r => r),
                    Companies = activities.Where(a => a.CompanyId != null).Select(a => a.CompanyId).Distinct().Select(id => new { Id = id, Name = context.CompanyName(id) }).OrderBy(c => c.Name),
                    Trades = activities.Where(a => a.TradeId != null).Select(a => a.TradeId).Distinct().Select(id => new { Id = id, seed.Trades.First(t => t.Id == id).Name }).OrderBy(t => t.Name),
                    ConsultantDisciplines = activities.Where(a => a.ConsultantDiscipline != null).Select(a => a.ConsultantDiscipline).Distinct().OrderBy(d => d)
                });
            }));

            app.MapPost("defect-companies/companies-with-defects", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var context = CreateContext(seed, store, caller, await Api.ReadBody<WordCategoryRequest>(request));
                var companies = seed.Defects.Where(d => context.InProject(d.ProjectId)).Select(d => d.AssignedToCompanyId).Distinct()
                    .Select(id => new { Id = id, Name = context.CompanyName(id) }).OrderBy(c => c.Name);
                return Api.Ok(Api.Page(companies, context.Request.Paging.PageNumber));
            }));

            app.MapPost("rfi-companies/companies-with-rfis", (HttpRequest request) => Api.CallAsync(request, store, async caller =>
            {
                var context = CreateContext(seed, store, caller, await Api.ReadBody<WordCategoryRequest>(request));
                var companies = seed.Rfis.Where(r => context.InProject(r.ProjectId) && r.ToCompanyId != context.LicenceCompany?.Id).Select(r => r.ToCompanyId).Distinct()
                    .Select(id => new { Id = id, Name = context.CompanyName(id) }).OrderBy(c => c.Name);
                return Api.Ok(Api.Page(companies, context.Request.Paging.PageNumber));
            }));

            app.MapGet("plantypes", (HttpRequest request) => Api.Call(request, store, caller =>
                Api.Ok(seed.PlanTypes.Select(p => new { Id = (int?)p.Id, p.PlanTypeName }))));

            app.MapGet("widgets/available-dashboard-summaries", (HttpRequest request) => Api.Call(request, store, caller =>
                Api.Ok(seed.DashboardSummaries.Where(s => s.LicenceId == caller.Licence.Id).Select(s => new { s.DashboardId, s.DashboardName, s.WidgetId, s.WidgetTitle }))));
        }

        /// <summary>The query form of the filter lists: projectIds=1&amp;projectIds=2[&amp;IncludeArchived=true].</summary>
        private static WordCategoryRequest QueryRequest(HttpRequest request)
        {
            return new WordCategoryRequest
            {
                ProjectIds = request.Query["projectIds"].Select(int.Parse).ToList(),
                IncludeArchived = bool.TryParse(request.Query["IncludeArchived"], out var includeArchived) && includeArchived
            };
        }

        private static Context CreateContext(WordCategorySeed seed, ApiStore store, ApiCaller caller, WordCategoryRequest request)
        {
            request ??= new WordCategoryRequest();
            return new Context { Seed = seed, Store = store, Caller = caller, Request = request, Projects = WordEndpoints.WidgetProjects(store, caller, request), LicenceCompany = store.CompanyOf(caller.Licence) };
        }

        private static bool IsOverdue(DateTime due, DateTime? done) => (done ?? DateTime.Today) > due;

        #region Audits

        /// <summary>Audits of the projects and period, of the KPI, status, template and open-question filters (and person and company).</summary>
        private static List<WordAudit> FilterAudits(Context context, bool personAndCompany = true)
        {
            var request = context.Request;
            return context.Seed.Audits.Where(a =>
            {
                var template = context.Seed.AuditTemplates.First(t => t.Id == a.TemplateId);
                var licenceTemplate = context.Seed.AuditTemplates.First(t => t.Id == template.LicenceTemplateId);
                return context.InProject(a.ProjectId) && context.InPeriod(a.Date)
                       && (request.KpiType == null || licenceTemplate.Kpi == request.KpiType)
                       && (request.AuditStatus == null || request.AuditStatus == WordAuditStatus.All || a.Locked == (request.AuditStatus == WordAuditStatus.Locked))
                       && (request.TemplateId == null || a.TemplateId == request.TemplateId)
                       && (request.LicenceTemplateId == null || template.LicenceTemplateId == request.LicenceTemplateId)
                       && (request.OnlyAuditsWithOpenQuestions != true || a.OpenQuestions > 0)
                       && (!personAndCompany || request.PersonId == null || a.PersonId == request.PersonId)
                       && (!personAndCompany || request.SubcontractorId == null || a.CompanyId == request.SubcontractorId);
            }).ToList();
        }

        private static object AuditsByProject(Context context)
        {
            var audits = FilterAudits(context);
            var projects = context.Request.IncludeProjectsWithoutAudits == true ? context.Projects.Keys : audits.Select(a => a.ProjectId).Distinct();
            var rows = projects.Select(id => (Project: context.ProjectName(id), Audits: audits.Where(a => a.ProjectId == id).ToList()))
                .OrderByDescending(p => p.Audits.Count).ThenBy(p => p.Project)
                .Take(context.Request.Limit ?? int.MaxValue)
                .Select(p => new[] { p.Project, p.Audits.Count.ToString(), p.Audits.Count(a => !a.Locked).ToString(), p.Audits.Count(a => a.Locked).ToString(), Compliance(p.Audits) });
            return Table("Audits by Project", $"{audits.Count} audit(s)", new[] { "Project", "Audits", "Open", "Locked", "Compliance" }, rows);
        }

        private static string Compliance(List<WordAudit> audits)
        {
            var questions = audits.Sum(a => a.Questions);
            return questions == 0 ? "-" : $"{Math.Round(100m * audits.Sum(a => a.Compliant) / questions)}%";
        }

        private static object AuditsByTemplate(Context context)
        {
            var audits = FilterAudits(context);
            var bars = audits.GroupBy(a => context.Seed.AuditTemplates.First(t => t.Id == a.TemplateId).LicenceTemplateId)
                .OrderBy(g => g.Key).Select(g => new[] { (double)g.Count() });
            return Chart(bars);
        }

        #endregion

        #region Incidents

        private static List<WordIncident> FilterIncidents(Context context)
        {
            var request = context.Request;
            var status = request.StatusAs<WordIncidentStatus>();
            return context.Seed.Incidents.Where(i =>
                context.InProject(i.ProjectId) && context.InPeriod(i.Date)
                && (!request.HasStatus || status == WordIncidentStatus.All || i.Closed == (status == WordIncidentStatus.Closed))
                && (request.SubcategoryIds == null || request.SubcategoryIds.Count == 0 || request.SubcategoryIds.Contains(i.SubcategoryId))
                && (request.CauseIds == null || request.CauseIds.Count == 0 || request.CauseIds.Contains(i.CauseId))
                && (request.SubcontractorIds == null || request.SubcontractorIds.Count == 0 || request.SubcontractorIds.Contains(i.SubcontractorId))
                && (request.ExcludeLicenceCompany != true || i.SubcontractorId != context.LicenceCompany?.Id)).OrderBy(i => i.Date).ToList();
        }

        /// <summary>The top-level category of a (sub)category id.</summary>
        private static WordIncidentCategory ParentCategory(Context context, int id)
        {
            return context.Seed.IncidentCategories.First(c => c.Id == id || c.SubCategories.Any(s => s.Id == id));
        }

        private static readonly Dictionary<string, (string Heading, Func<WordIncident, string> Value)> IncidentOptionalColumns = new()
        {
            ["AgencyName"] = ("Agency Name", i => i.AgencyName),
            ["Conclusions"] = ("Conclusions", i => i.Conclusions),
            ["ContributingFactors"] = ("Contributing Factors", i => i.ContributingFactors),
            ["FurtherActions"] = ("Further Actions", i => i.FurtherActions),
            ["PeopleAspects"] = ("People Aspects", i => i.PeopleAspects),
            ["PersonResponsibleName"] = ("Person Responsible", i => i.PersonResponsibleName)
        };

        private static object IncidentList(Context context)
        {
            var optional = (context.Request.OptionalProperties ?? new List<string>()).Where(IncidentOptionalColumns.ContainsKey).ToList();
            var headings = new[] { "Date", "Project", "Category", "Company", "Status", "Description" }.Concat(optional.Select(o => IncidentOptionalColumns[o].Heading));
            var rows = FilterIncidents(context).Take(context.Request.Limit ?? int.MaxValue).Select(i =>
            {
                var category = ParentCategory(context, i.SubcategoryId);
                var subcategory = category.SubCategories.FirstOrDefault(s => s.Id == i.SubcategoryId);
                return new[] { i.Date.ToString("dd/MM/yyyy"), context.ProjectName(i.ProjectId), subcategory == null ? category.Name : category.Name + " - " + subcategory.Name,
                        context.CompanyName(i.SubcontractorId), i.Closed ? "Closed" : "Open", i.Description }
                    .Concat(optional.Select(o => IncidentOptionalColumns[o].Value(i) ?? "")).ToArray();
            });
            return Table("HSE Event Summary List", null, headings.ToArray(), rows);
        }

        private static object IncidentsByCategory(Context context)
        {
            var incidents = FilterIncidents(context);
            return Chart(context.Seed.IncidentCategories.Select(c => new[] { (double)incidents.Count(i => ParentCategory(context, i.SubcategoryId).Id == c.Id) }));
        }

        #endregion

        #region Defects

        private static List<WordDefect> FilterDefects(Context context)
        {
            var request = context.Request;
            var status = request.StatusAs<WordDefectStatus>();
            return context.Seed.Defects.Where(d =>
                context.InProject(d.ProjectId) && context.InPeriod(d.Raised)
                && (status == WordDefectStatus.All || (d.Closed != null) == (status == WordDefectStatus.Closed))
                && (request.Timeliness is null or WordTimeliness.All || IsOverdue(d.Due, d.Closed) == (request.Timeliness == WordTimeliness.Overdue))
                && (request.AssignedToCompanyId == null || d.AssignedToCompanyId == request.AssignedToCompanyId)
                && (request.ExcludeLicenceCompany != true || d.AssignedToCompanyId != context.LicenceCompany?.Id)).ToList();
        }

        private static object DefectsTimelinessChart(Context context)
        {
            var defects = FilterDefects(context);
            return Chart(defects.GroupBy(d => context.CompanyName(d.AssignedToCompanyId)).OrderBy(g => g.Key)
                .Select(g => new[] { (double)g.Count(d => IsOverdue(d.Due, d.Closed)), g.Count(d => !IsOverdue(d.Due, d.Closed)) }));
        }

        private static object DefectsByCompany(Context context)
        {
            var groups = FilterDefects(context).GroupBy(d => context.CompanyName(d.AssignedToCompanyId));
            groups = context.Request.OrderBy == 1 ? groups.OrderByDescending(g => g.Count()).ThenBy(g => g.Key) : groups.OrderBy(g => g.Key);
            var rows = groups.Take(context.Request.Limit ?? int.MaxValue)
                .Select(g => new[] { g.Key, g.Count().ToString(), g.Count(d => d.Closed != null).ToString(), g.Count(d => IsOverdue(d.Due, d.Closed)).ToString() });
            return Table("Raised v Closed Defects by Company", null, new[] { "Company", "Raised", "Closed", "Overdue" }, rows);
        }

        #endregion

        #region Time

        private static DateTime PlannedFinish(Context context, WordTask task) => context.Request.ProgramType == WordProgramType.Target ? task.TargetFinish : task.ContractFinish;

        /// <summary>Tasks of the projects; the period (tasks overlapping it) applies unless periodOptional and ShowTasksForDatePeriodOnly is not set.</summary>
        private static List<WordTask> FilterTasks(Context context, bool periodOptional = false)
        {
            var request = context.Request;
            return context.Seed.Tasks.Where(t =>
                context.InProject(t.ProjectId)
                && ((periodOptional && request.ShowTasksForDatePeriodOnly != true)
                    || ((request.StartDate == null || PlannedFinish(context, t) >= request.StartDate) && (request.EndDate == null || t.Start <= request.EndDate)))
                && (request.CriticalTasksOnly != true || t.Critical)
                && (request.ShowMilestonesOnly != true || t.Milestone)
                && (request.PlanTypeId == null || t.PlanTypeId == request.PlanTypeId)
                && (request.MilestoneStatus == 0 || (t.PercentComplete == 100) == (request.MilestoneStatus == 1))
                && (request.CriticalOrFinishVariance <= 0 || ((t.ActualFinish ?? DateTime.Today) - PlannedFinish(context, t)).TotalDays >= request.CriticalOrFinishVariance))
                .OrderBy(t => t.Start).ToList();
        }

        private static object TaskList(Context context)
        {
            var rows = FilterTasks(context, periodOptional: true).Take(context.Request.Limit ?? int.MaxValue).Select(t => new[]
            {
                t.Name, t.Start.ToString("dd/MM/yyyy"), PlannedFinish(context, t).ToString("dd/MM/yyyy"), t.PercentComplete + "%", t.Critical ? "Yes" : "No"
            });
            return Table("Task List", context.Projects.Count == 1 ? context.Projects.Values.Single().Name : null, new[] { "Task", "Start", "Finish", "Complete", "Critical" }, rows);
        }

        private static object TimeSummaryByProjects(Context context)
        {
            var rows = FilterTasks(context).GroupBy(t => t.ProjectId).Select(g => new[]
            {
                context.ProjectName(g.Key), g.Count().ToString(), g.Count(t => t.PercentComplete == 100).ToString(),
                g.Count(t => IsOverdue(PlannedFinish(context, t), t.ActualFinish) && t.PercentComplete < 100 || t.ActualFinish > PlannedFinish(context, t)).ToString()
            }).OrderBy(r => r[0]).Take(context.Request.Limit ?? int.MaxValue);
            return Table("Time Summary by Projects", $"{context.Request.ProgramType ?? WordProgramType.Target} programme", new[] { "Project", "Tasks", "Complete", "Late" }, rows);
        }

        /// <summary>Per project: the average progress against the share of tasks planned to have finished by today.</summary>
        private static object CatchUpAndBear(Context context)
        {
            return Chart(FilterTasks(context).GroupBy(t => t.ProjectId).OrderBy(g => g.Key).Select(g => new[]
            {
                g.Average(t => t.PercentComplete), 100.0 * g.Count(t => PlannedFinish(context, t) <= DateTime.Today) / g.Count()
            }));
        }

        private static object ActivityTrackerSummary(Context context)
        {
            var request = context.Request;
            var status = request.StatusAs<WordActivityStatus>();
            var activities = context.Seed.Activities.Where(a =>
                context.InProject(a.ProjectId) && context.InPeriod(a.Due)
                && (status == WordActivityStatus.All || (a.Completed != null) == (status == WordActivityStatus.Completed))
                && (request.Timeliness is null or WordTimeliness.All || IsOverdue(a.Due, a.Completed) == (request.Timeliness == WordTimeliness.Overdue))
                && (request.Category == null || a.Category == request.Category)
                && (request.References == null || request.References.Count == 0 || request.References.Contains(a.Reference))
                && (request.CompanyIds == null || request.CompanyIds.Count == 0 || a.CompanyId != null && request.CompanyIds.Contains(a.CompanyId.Value))
                && (request.TradeIds == null || request.TradeIds.Count == 0 || a.TradeId != null && request.TradeIds.Contains(a.TradeId.Value))
                && (request.ConsultantDisciplines == null || request.ConsultantDisciplines.Count == 0 || request.ConsultantDisciplines.Contains(a.ConsultantDiscipline)));
            var rows = activities.OrderBy(a => a.Due).Take(request.Limit ?? int.MaxValue).Select(a => new[]
            {
                a.Reference, a.Name, a.Category, context.CompanyName(a.CompanyId), context.Seed.Trades.FirstOrDefault(t => t.Id == a.TradeId)?.Name ?? "",
                a.Completed == null ? "In Progress" : "Completed", a.Due.ToString("dd/MM/yyyy")
            });
            return Table("Activity Tracker Summary", null, new[] { "Reference", "Activity", "Category", "Company", "Trade", "Status", "Due" }, rows);
        }

        #endregion

        #region RFIs

        private static List<WordRfi> FilterRfis(Context context)
        {
            var request = context.Request;
            var status = request.HasStatus ? request.StatusAs<WordRfiStatus>() : WordRfiStatus.All;
            var licenceCompanyId = context.LicenceCompany?.Id;
            return context.Seed.Rfis.Where(r =>
                context.InProject(r.ProjectId) && context.InPeriod(r.Raised)
                && (status == WordRfiStatus.All || (r.Closed != null) == (status == WordRfiStatus.Closed))
                && (request.Timeliness switch
                {
                    WordTimeliness.OnTime => !IsOverdue(r.Due, r.Closed),
                    WordTimeliness.Overdue => IsOverdue(r.Due, r.Closed),
                    WordTimeliness.Pending => r.Closed == null && !IsOverdue(r.Due, r.Closed),
                    _ => true
                })
                && (request.Direction switch
                {
                    WordRfiDirection.Sent => r.FromCompanyId == licenceCompanyId,
                    WordRfiDirection.Received => r.ToCompanyId == licenceCompanyId,
                    _ => true
                })
                && (request.SentToCompanyId == null || r.ToCompanyId == request.SentToCompanyId)).OrderBy(r => r.Number).ToList();
        }

        private static object RfiStatusChart(Context context)
        {
            var rfis = FilterRfis(context);
            return Chart(new[]
            {
                new[] { (double)rfis.Count(r => r.Closed == null && !IsOverdue(r.Due, null)) },
                new[] { (double)rfis.Count(r => r.Closed == null && IsOverdue(r.Due, null)) },
                new[] { (double)rfis.Count(r => r.Closed != null) }
            });
        }

        private static object RfiList(Context context)
        {
            var rows = FilterRfis(context).Take(context.Request.Limit ?? int.MaxValue).Select(r => new[]
            {
                r.Number, context.ProjectName(r.ProjectId), r.Subject, context.CompanyName(r.FromCompanyId), context.CompanyName(r.ToCompanyId),
                r.Due.ToString("dd/MM/yyyy"), r.Closed == null ? IsOverdue(r.Due, null) ? "Overdue" : "Open" : "Closed"
            });
            return Table("RFI List", null, new[] { "Number", "Project", "Subject", "From", "To", "Due", "Status" }, rows);
        }

        #endregion

        #region Cost

        private static List<WordCost> FilterCosts(Context context) =>
            context.Seed.Costs.Where(c => context.InProject(c.ProjectId) && context.InPeriod(c.Date)).ToList();

        private static object CostTradeSummary(Context context)
        {
            var contract = context.Request.ProgramType != WordProgramType.Target;
            var rows = FilterCosts(context).GroupBy(c => c.Trade).OrderBy(g => g.Key).Take(context.Request.Limit ?? int.MaxValue).Select(g =>
            {
                var budget = g.Sum(c => contract ? c.ContractBudget : c.TargetBudget);
                var actual = g.Sum(c => c.Actual);
                return new[] { g.Key, budget.ToString("N0"), actual.ToString("N0"), (budget - actual).ToString("N0") };
            });
            return Table("Cost Trade Summary", contract ? "Budget: Contract" : "Budget: Target", new[] { "Trade", "Budget", "Actual", "Variance" }, rows);
        }

        private static object CostCashflow(Context context)
        {
            return Chart(FilterCosts(context).GroupBy(c => new DateTime(c.Date.Year, c.Date.Month, 1)).OrderBy(g => g.Key).Select(g => new[] { (double)g.Sum(c => c.Actual) }));
        }

        #endregion

        #region General

        private static object DashboardSummary(Context context)
        {
            var request = context.Request;
            var summary = context.Seed.DashboardSummaries.FirstOrDefault(s => s.LicenceId == context.Caller.Licence.Id && s.DashboardId == request.SummaryDashboardId && s.WidgetId == request.SummaryWidgetId);
            if (summary == null)
            {
                return Table("Dashboard Summary", "No dashboard summary chosen", new[] { "Project", "Count" }, Enumerable.Empty<string[]>());
            }

            // Each source counts its records with its own filters left unset (open items for defects and RFIs).
            Func<int, int> count = summary.Source switch
            {
                "audits" => id => FilterAudits(context).Count(a => a.ProjectId == id),
                "incidents" => id => FilterIncidents(context).Count(i => i.ProjectId == id),
                "defects" => id => FilterDefects(context).Count(d => d.ProjectId == id && d.Closed == null),
                _ => id => FilterRfis(context).Count(r => r.ProjectId == id && r.Closed == null)
            };
            var rows = context.Projects.Values.Select(p => (p.Name, Count: count(p.Id))).Where(p => p.Count > 0).OrderByDescending(p => p.Count).ThenBy(p => p.Name)
                .Take(request.Limit ?? int.MaxValue).Select(p => new[] { p.Name, p.Count.ToString() });
            return Table(summary.DashboardName + " - " + summary.WidgetTitle, null, new[] { "Project", "Count" }, rows);
        }

        #endregion

        #region Catalogue options

        private static JsonObject Option(string name, string description, params (string Name, object Value, bool Selected)[] items)
        {
            var optionItems = new JsonArray();
            foreach (var item in items)
            {
                optionItems.Add(new JsonObject { ["Name"] = item.Name, ["Value"] = JsonSerializer.SerializeToNode(item.Value), ["Selected"] = item.Selected });
            }

            return new JsonObject { ["OptionName"] = name, ["OptionDescription"] = description, ["OptionItems"] = optionItems };
        }

        /// <summary>The audit panel's "Limit" needs an item whose Value is null.</summary>
        private static JsonObject LimitOption() => Option("Limit", "Number of projects", ("All", null, true), ("Top 5", 5, false), ("Top 10", 10, false));

        private static JsonObject OpenQuestionsOption() => Option("OnlyAuditsWithOpenQuestions", "Audits to include", ("All audits", null, true), ("Only audits with open questions", true, false));

        #endregion

        #region Tables and charts

        private static object Table(string title, string footer, string[] headings, IEnumerable<string[]> rows) => WordEndpoints.Table(title, footer, headings, rows);

        private static readonly (byte R, byte G, byte B)[] SeriesColours = { WordEndpoints.Blue, WordEndpoints.Red, WordEndpoints.Green };

        /// <summary>A base64 PNG bar chart: the groups' values side by side, each series in its own colour.</summary>
        private static string Chart(IEnumerable<double[]> groups)
        {
            return Convert.ToBase64String(WordEndpoints.BarChartPng(groups.SelectMany(g => g.Select((value, series) => (value, SeriesColours[series % SeriesColours.Length]))).ToList()));
        }

        #endregion
    }
}
