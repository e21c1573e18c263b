/*
 * Defect widget request with an optional status, timeliness and assignee company, a flag to leave
 * out the licence company, and a numeric sort order.
 */
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.API.Widgets
{
	/// <summary>
	/// Specific request class that extends <see cref="GetWidgetRequest">GetWidgetRequest</see>.
	/// </summary>
	public class GetDefectWidgetRequest : GetWidgetRequest
	{
		public DefectCurrentStatus? Status { get; set; }

		public DefectTimelinessEnum? Timeliness { get; set; }

		public int? AssignedToCompanyId { get; set; }

		public bool? ExcludeLicenceCompany { get; set; }

		public int? OrderBy { get; set; }
	}
}
