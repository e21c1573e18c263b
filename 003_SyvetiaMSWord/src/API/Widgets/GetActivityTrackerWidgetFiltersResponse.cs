/*
 * Filter choices for the activity tracker widget: category, reference and discipline names, plus
 * company and trade references whose ids may be null.
 */
using System.Collections.Generic;
using Syvetia.Office.Common.API;

namespace Syvetia.MSWord.API.Widgets
{
	public class GetActivityTrackerWidgetFiltersResponse
	{
		public List<string> Categories { get; set; }

		public List<string> References { get; set; }

		public List<BasicReferenceModel<int?>> Companies { get; set; }

		public List<BasicReferenceModel<int?>> Trades { get; set; }

		public List<string> ConsultantDisciplines { get; set; }
	}
}
