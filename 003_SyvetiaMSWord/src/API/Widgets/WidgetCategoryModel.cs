/*
 * A named widget category with its category value and an optional KPI.
 */
using Syvetia.MSWord.API.Enums;

namespace Syvetia.MSWord.API.Widgets
{
	public class WidgetCategoryModel
	{
		public string Name { get; set; }

		public WidgetCategory WidgetCategory { get; set; }

		public Kpi? Kpi { get; set; }
	}
}
