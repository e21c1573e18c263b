/*
 * Asks for the activity tracker filter choices across the given projects.
 */
using System.Collections.Generic;

namespace Syvetia.MSWord.API.Widgets
{
	public class GetActivityTrackerWidgetFiltersRequest : BaseWidgetRequest
	{
		public IEnumerable<int> ProjectIds { get; set; }
	}
}
