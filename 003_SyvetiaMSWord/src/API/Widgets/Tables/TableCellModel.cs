/*
 * One table cell: its rich text content, an optional column span, its styles, and the border
 * options and colour for that cell.
 */
using Syvetia.MSWord.API.Widgets.Presentation;
using Syvetia.MSWord.API.Widgets.Text;

namespace Syvetia.MSWord.API.Widgets.Tables
{
	public class TableCellModel
	{
		public Content Content { get; set; }

		public int? ColSpan { get; set; }

		public Styles Styles { get; set; }

		public TableBorderOptions Borders { get; set; }

		public string BorderColour { get; set; }
	}
}
