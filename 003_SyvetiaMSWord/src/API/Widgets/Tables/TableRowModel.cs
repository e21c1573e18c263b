/*
 * A row of cells, flagged as a header or not, with its own border settings. Cells starts as an
 * empty list.
 */
using System.Collections.Generic;
using Syvetia.MSWord.API.Widgets.Presentation;

namespace Syvetia.MSWord.API.Widgets.Tables
{
	public class TableRowModel
	{
		public TableRowModel()
		{
			Cells = new List<TableCellModel>();
		}

		public bool IsHeader { get; set; }
		
		public List<TableCellModel> Cells { get; set; }

		public string BorderColour { get; set; }

		public TableBorderOptions Borders { get; set; }
	}
}
