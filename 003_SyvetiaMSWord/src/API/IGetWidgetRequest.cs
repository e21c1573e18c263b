/*
 * Parameters for fetching one widget: the client joins WidgetsBasePath and WidgetUrl into the
 * endpoint and posts the whole object as the JSON body.
 */
using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.API
{
    public interface IGetWidgetRequest
    {
        string WidgetsBasePath { get; set; }
        string WidgetUrl { get; set; }
        List<int> ProjectIds { get; set; }
        Kpi? KpiType { get; set; }
        System.DateTime? StartDate { get; set; }
        System.DateTime? EndDate { get; set; }
        bool? IncludeArchived { get; set; }
        bool IsTableWidget { get; }
    }
}
