/*
 * Presentation settings for text and cells. Justification and vertical alignment reuse the Open
 * XML Wordprocessing enums and stay null when not set, and the cell width is a string.
 */
using DocumentFormat.OpenXml.Wordprocessing;

namespace Syvetia.MSWord.API.Widgets.Presentation
{
	public class Styles
	{
		public Font Font { get; set; }

		public string Color { get; set; }

		public SpacingBetweenLines SpacingBetweenLines { get; set; }

		public Padding Padding { get; set; }

		public JustificationValues? Justification { get; set; }
		
		public TableVerticalAlignmentValues? VerticalAlignment { get; set; }

		public string CellWidth { get; set; }

		public bool NoWrap { get; set; }
	}
}
