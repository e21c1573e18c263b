/*
 * Time widget request. It adds program, plan type and baseline choices, a variance and a milestone
 * status, and flags to limit the result to critical tasks, milestones or the date period.
 */
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.API.Widgets
{
	/// <summary>
	/// Specific request class that extends <see cref="GetWidgetRequest">GetWidgetRequest</see>.
	/// </summary>
	public class GetTimeWidgetRequest : GetWidgetRequest
	{
		public bool? CriticalTasksOnly { get; set; }

		public ProgramType ProgramType { get; set; }

		/// <summary>
		/// This value and MilestoneStatus are plain ints, so each is 0 when not set.
		/// </summary>
		public int CriticalOrFinishVariance { get; set; }

		public int MilestoneStatus { get; set; }

		public int? PlanTypeId { get; set; }

		public int? BaselineId { get; set; }

		public bool? ShowMilestonesOnly { get; set; }

		public bool? ShowTasksForDatePeriodOnly { get; set; }
	}
}
