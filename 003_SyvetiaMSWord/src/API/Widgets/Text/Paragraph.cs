/*
 * A paragraph made up of styled text spans.
 */
using System.Collections.Generic;

namespace Syvetia.MSWord.API.Widgets.Text
{
	public class Paragraph
	{
		public List<Span> Spans { get; set; }
	}
}
