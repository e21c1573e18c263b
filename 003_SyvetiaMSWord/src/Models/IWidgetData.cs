/*
 * Stored settings for one widget in a report: identity and type id, category and filter, KPI,
 * projects, dates, limit and table settings. UseDefaultProject and UseDefaultDates sit beside the
 * widget's own projects and dates, and the nullable fields may stay unset; IWidgetDateHelper
 * combines these dates with report data.
 */
using System;
using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;
using Syvetia.MSWord.Enums;

namespace Syvetia.MSWord.Models
{
    public interface IWidgetData
    {
        string Id { get; set; }
        int WidgetTypeId { get; set; }
        string Name { get; set; }
        
        WidgetCategory WidgetCategory { get; set; }
        
        FilterType FilterType { get; set; }
        Kpi? KpiType { get; set; }
        
        List<int> ProjectIds { get; set; }
        bool UseDefaultProject { get; set; }
        
        DateSelectionType? DateSelectionType { get; set; }
        DateTime? StartDate { get; set; }
        DateTime? EndDate { get; set; }
        bool? UseDefaultDates { get; set; }
        
        int? Limit { get; set; }
        
        TableWidgetSettings TableSettings { get; set; }
    }
}
