/*
 * Response of a table widget: a list of tables that starts empty rather than null.
 */
using System.Collections.Generic;
using Syvetia.MSWord.API.Widgets.Tables;

namespace Syvetia.MSWord.API.Widgets
{
	public class TableWidgetResponse
	{
		public TableWidgetResponse()
		{
			Tables = new List<TableModel>();
		}

		public List<TableModel> Tables { get; set; }
	}
}
