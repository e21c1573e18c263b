using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The options of an audit widget; the names match GetAuditWidgetRequest.
    /// </summary>
    public class AuditWidgetData : StandardWidgetData
    {
        public int? TemplateId { get; set; }
        public int? LicenceTemplateId { get; set; }
        public int? PersonId { get; set; }
        public int? SubcontractorId { get; set; }
        public AuditStatus AuditStatus { get; set; }
        public bool? OnlyAuditsWithOpenQuestions { get; set; }
        public bool? IncludeProjectsWithoutAudits { get; set; }
    }
}
