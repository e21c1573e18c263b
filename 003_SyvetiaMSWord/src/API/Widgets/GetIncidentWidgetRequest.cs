/*
 * Incident widget request. It adds cause, subcategory and subcontractor id lists, a status, a
 * licence-company exclusion flag and optional property names to the common widget filters.
 */
using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.API.Widgets
{
	public class GetIncidentWidgetRequest : GetWidgetRequest
	{
		public List<int> CauseIds { get; set; }

		/// <summary>
		/// The status starts at All when the caller does not set it.
		/// </summary>
		public IncidentStatus Status { get; set; } = IncidentStatus.All;

		public List<int> SubcategoryIds { get; set; }

		public List<int> SubcontractorIds { get; set; }

		public bool? ExcludeLicenceCompany { get; set; }
		public List<string> OptionalProperties { get; set; }
	}
}
