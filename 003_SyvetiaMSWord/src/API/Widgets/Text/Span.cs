/*
 * A run of text set through the constructor, with optional styles and an optional byte payload in
 * Data.
 */
using Syvetia.MSWord.API.Widgets.Presentation;

namespace Syvetia.MSWord.API.Widgets.Text
{
	public class Span
	{
		public Span(string text)
		{
			Text = text;
		}

		public string Text { get; set; }

		public byte[] Data { get; set; }

		public Styles Styles { get; set; }
	}
}
