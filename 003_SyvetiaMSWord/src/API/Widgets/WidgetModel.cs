/*
 * Describes one widget. It holds its id, name, category and KPI, its layout widths and default
 * order, and paths for its controller, templates and thumbnail. It also holds its type,
 * destination and filter type, custom options, a single-project flag, a URL path and a thumbnail
 * image.
 */
using System.Collections.Generic;
using System.Drawing;
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.API.Widgets
{
	public class WidgetModel
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public WidgetCategory WidgetCategory { get; set; }

		public Kpi? Kpi { get; set; }

		/// <summary>
		/// This is null when no KPI is set, and otherwise the enum member name.
		/// </summary>
		public string KpiName => Kpi?.ToString();

		public int MinWidth { get; set; }

		public int DefaultWidth { get; set; }

		public int DefaultOrderId { get; set; }

		public string AngularController { get; set; }

		public string ThumbnailPath { get; set; }

		public string TemplatePath { get; set; }

		public string CustomConfigurationTemplatePath { get; set; }

		public DashboardWidgetType Type { get; set; }

		public DashboardWidgetDestination Destination { get; set; }

		public FilterType FilterType { get; set; }

		/// <summary>
		/// This always has a value, because FilterType is not nullable.
		/// </summary>
		public string FilterTypeName => FilterType.ToString();

		public List<CustomConfigurationOption> CustomConfigurationOptions { get; set; }
        public bool IsSingleProjectWidget { get; set; }

		public string UrlPath { get; set; }

		public Image ThumbnailImage { get; set; }
	}
}
