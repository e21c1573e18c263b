using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The options of an incident (HSE event) widget; the names match GetIncidentWidgetRequest.
    /// </summary>
    public class IncidentWidgetData : StandardWidgetData
    {
        public List<int> CauseIds { get; set; }
        public List<int> SubcategoryIds { get; set; }
        public List<int> SubcontractorIds { get; set; }
        public IncidentStatus Status { get; set; } = IncidentStatus.All;
        public bool? ExcludeLicenceCompany { get; set; }
        public List<string> OptionalProperties { get; set; }
    }
}
