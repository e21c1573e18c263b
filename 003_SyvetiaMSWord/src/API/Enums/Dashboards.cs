/*
 * Enums for dashboard widgets: flag destinations a widget may go to, numeric widget ids, and flag
 * scopes of portfolio or project.
 */
using System;

namespace Syvetia.MSWord.API.Enums
{
    [Flags]
    public enum DashboardWidgetDestination
    {
        None = 0,
        DataInsights = 1,
        WebReports = 2,
        WordReports = 4,
        /// <summary>
        /// All is 7, the union of the three destination bits; test membership with HasFlag or a
        /// bitwise and.
        /// </summary>
        All = DataInsights | WebReports | WordReports,
        /// <summary>
        /// NewReport is an alias of WordReports (4), not a separate bit.
        /// </summary>
        NewReport = WordReports
    }

    public enum DashboardWidgetEnum
    {
        /// <summary>
        /// Values are explicit and non-contiguous, so keep each number unchanged when adding
        /// members.
        /// </summary>
        TimeSummaryByProjects = 48,
        ProjectScatterChart = 49,
        EventSummaryList = 51,
        ProjectProgress = 52,
        TimeOverviewChart = 57,
        TaskList = 58,
        TimeOverviewMetrics = 60,
        AuditsByTypeHse = 61,
        AuditsByTypeQuality = 62,
        RfiConsultantQueries = 65,
        RfiStatus = 66,
        RfiList = 67,
        OverdueVOnTimeDefectsByCompany = 70,
        DefectCloseOutTimeByCompany = 71,
        RaisedVClosedDefectsOverTime = 78,
        RaisedVClosedDefectsByCompany = 79,
        DefectCloseRatesByCompany = 80,
        TimeKeyDates = 93,
        TimeKeyMilestones = 95,
        CompaniesWithPeopleNotInducted = 100,
        ProjectsWithPeopleNotInducted = 101,
        /// <summary>
        /// HSE_Event_Summary_List aliases EventSummaryList (51), so converting 51 to a name may
        /// give either.
        /// </summary>
        HSE_Event_Summary_List = EventSummaryList,
        HSE_Event_Activity_Summary = 120,
        HSE_Event_Activity_Summary_Chart = 121,
        StandardCompanyAccreditationTemplateReport = 108,
        StandardCompanyAccreditationLicenceTemplateReport = 109
    }

    [Flags]
    public enum DashboardWidgetType
    {
        None = 0,
        Portfolio = 1,
        Project = 2,
        /// <summary>
        /// All is 3, covering both scopes.
        /// </summary>
        All = Portfolio | Project
    }
}
