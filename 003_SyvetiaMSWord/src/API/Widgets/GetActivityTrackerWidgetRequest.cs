/*
 * Activity tracker widget request. It adds a status, a timeliness and a single category, plus
 * lists of references, disciplines, trade ids and company ids, to the common widget filters.
 */
using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.API.Widgets
{
	/// <summary>
	/// Specific request class that extends <see cref="GetWidgetRequest">GetWidgetRequest</see>.
	/// </summary>
	public class GetActivityTrackerWidgetRequest : GetWidgetRequest
	{
		/// <summary>
		/// These two enums are not nullable, so an unset value is the enum's zero member.
		/// </summary>
		public ActivityTrackerStatus Status { get; set; }

		public ActivityTrackerTimeliness Timeliness { get; set; }

		public string Category { get; set; }

		public List<string> References { get; set; }

		public List<string> ConsultantDisciplines { get; set; }

		public List<int> TradeIds { get; set; }

		public List<int> CompanyIds { get; set; }
	}
}
