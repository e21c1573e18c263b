/*
 * Font settings used in styles: bold, italic, an optional size and uppercase.
 */
namespace Syvetia.MSWord.API.Widgets.Presentation
{
	public class Font
	{
		public bool Bold { get; set; }

		public bool Italic { get; set; }

		public float? Size { get; set; }
		
		public bool Uppercase { get; set; }
	}
}
