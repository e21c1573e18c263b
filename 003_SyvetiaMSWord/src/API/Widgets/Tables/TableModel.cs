/*
 * A table with its rows, borders, title and footer, plus flags that force landscape or A3 pages.
 * Rows starts as an empty list.
 */
using System.Collections.Generic;
using Syvetia.MSWord.API.Widgets.Presentation;

namespace Syvetia.MSWord.API.Widgets.Tables
{
	public class TableModel
	{
		public TableModel()
		{
			Rows = new List<TableRowModel>();
		}
		
		public List<TableRowModel> Rows { get; set; }

		public string BorderColour { get; set; }

		public TableBorderOptions Borders { get; set; }

		public string Title { get; set; }

		public string Footer { get; set; }

		public bool ForceLandscape { get; set; }

		public bool ForceA3PageSize { get; set; }
	}
}
