/*
 * Optional padding for each of the four sides, where null leaves that side unspecified.
 */
namespace Syvetia.MSWord.API.Widgets.Presentation
{
	public class Padding
	{
		public int? Top { get; set; }

		public int? Right { get; set; }

		public int? Bottom { get; set; }

		public int? Left { get; set; }
	}
}
