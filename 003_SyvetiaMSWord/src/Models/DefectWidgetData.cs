using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The options of a defect widget; the names match GetDefectWidgetRequest.
    /// </summary>
    public class DefectWidgetData : StandardWidgetData
    {
        public DefectCurrentStatus? Status { get; set; }
        public DefectTimelinessEnum? Timeliness { get; set; }
        public int? AssignedToCompanyId { get; set; }
        public int? OrderBy { get; set; }
        public bool? ExcludeLicenceCompany { get; set; }
    }
}
