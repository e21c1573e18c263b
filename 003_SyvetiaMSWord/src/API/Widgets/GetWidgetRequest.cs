/*
 * Common filters for every widget request: projects, KPI, date range, archived flag and a result
 * limit. It implements IGetWidgetRequest, the target of the mapping profile, and IPagingInfo.
 */
using System;
using System.Collections.Generic;
using Syvetia.MSWord.API.Enums;
using Syvetia.Office.Common.API;

namespace Syvetia.MSWord.API.Widgets
{
	public class GetWidgetRequest : BaseWidgetRequest, IGetWidgetRequest, IPagingInfo
	{
		public List<int> ProjectIds { get; set; }

		public Kpi? KpiType { get; set; }

		public DateTime? StartDate { get; set; }

		public DateTime? EndDate { get; set; }

		public bool? IncludeArchived { get; set; }

		public int? Limit { get; set; }

		/// <summary>
		/// True when the URL ends in "-table" or contains one of the listed names, so "x/rfi-list"
		/// gives true and "x/chart" gives false. WidgetUrl must be set first, because it is read
		/// without a null check.
		/// </summary>
		public bool IsTableWidget
		{
			get => WidgetUrl.EndsWith("-table") || 
			       WidgetUrl.Contains("incidents-by-category-overview") || 
			       WidgetUrl.Contains("list-of-incidents") || 
			       WidgetUrl.Contains("task-list") || 
			       WidgetUrl.Contains("time-overview-metrics") || 
			       WidgetUrl.Contains("time-summary-by-projects") || 
			       WidgetUrl.Contains("audits-by-project") ||
			       WidgetUrl.Contains("rfi-list");
		}
	}
}
