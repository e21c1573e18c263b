/*
 * Asks for the incident filter choices across the given projects, optionally including archived
 * ones.
 */
using System.Collections.Generic;

namespace Syvetia.MSWord.API.Widgets
{
	public class GetIncidentWidgetFiltersRequest : BaseWidgetRequest
	{
		public IEnumerable<int> ProjectIds { get; set; }

		public bool? IncludeArchived { get; set; }
	}
}
