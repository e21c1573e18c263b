/*
 * Rich text content made up of paragraphs.
 */
using System.Collections.Generic;

namespace Syvetia.MSWord.API.Widgets.Text
{
	public class Content
	{
		public List<Paragraph> Paragraphs { get; set; }
	}
}
