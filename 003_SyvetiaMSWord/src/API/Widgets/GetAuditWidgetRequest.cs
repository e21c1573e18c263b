/*
 * Audit widget request. It adds template, licence template, person and subcontractor ids, an audit
 * status and two optional flags to the common widget filters.
 */
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.API.Widgets
{
	/// <summary>
	/// Specific request class that extends <see cref="GetWidgetRequest">GetWidgetRequest</see>.
	/// </summary>
	public class GetAuditWidgetRequest : GetWidgetRequest
	{
		public int? TemplateId { get; set; }

		public int? LicenceTemplateId { get; set; }

		/// <summary>
		/// This is the only member here that is not nullable, so it always carries a value, which
		/// is the enum's zero member when not set.
		/// </summary>
		public AuditStatus AuditStatus { get; set; }

		public int? PersonId { get; set; }

		public int? SubcontractorId { get; set; }

		public bool? OnlyAuditsWithOpenQuestions { get; set; }

		public bool? IncludeProjectsWithoutAudits { get; set; }
	}
}
