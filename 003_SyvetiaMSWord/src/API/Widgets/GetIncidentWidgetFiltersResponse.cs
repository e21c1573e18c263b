/*
 * Filter choices for incident widgets: a category tree, plus int-keyed references for
 * subcontractors and incident statuses.
 */
using System.Collections.Generic;
using Syvetia.MSWord.API.Models.Incidents;
using Syvetia.Office.Common.API;

namespace Syvetia.MSWord.API.Widgets
{
	public class GetIncidentWidgetFiltersResponse
	{
		public List<IncidentCategorySummary> Categories { get; set; }

		public List<BasicReferenceModel<int>> Subcontractors { get; set; }

		public List<BasicReferenceModel<int>> IncidentStatuses { get; set; }
	}
}
