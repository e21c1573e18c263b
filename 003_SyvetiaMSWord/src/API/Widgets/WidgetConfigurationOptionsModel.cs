/*
 * Bundle of widget categories, widget definitions and permission flags. The constructor fills each
 * with an empty list or default permissions, so none of them starts as null.
 */
using System.Collections.Generic;
using Syvetia.MSWord.API.Models;
using Syvetia.MSWord.API.Widgets;

namespace Syvetia.MSWord.API.Widgets
{
	public class WidgetConfigurationOptionsModel
	{
		public WidgetConfigurationOptionsModel()
		{
			Categories = new List<WidgetCategoryModel>();
			Widgets = new List<WidgetModel>();
			Permissions = new WidgetPermissionsModel();
		}

		public List<WidgetCategoryModel> Categories { get; set; }

		public List<WidgetModel> Widgets { get; set; }

		public WidgetPermissionsModel Permissions { get; set; }
	}
}
