/*
 * Optional spacing before and after lines, where null leaves that value unspecified.
 */
namespace Syvetia.MSWord.API.Widgets.Presentation
{
	public class SpacingBetweenLines
	{
		public int? Before { get; set; }

		public int? After { get; set; }
	}
}
