/*
 * Captures an inline shape's alternative text, width and height when constructed, and
 * CopySettingsTo writes those three values onto another shape, so a replacement shape can keep the
 * original's text and size.
 */
using Microsoft.Office.Interop.Word;

namespace Syvetia.MSWord.Widgets.Models
{
    public class InlineShapeSettings
    {
        public string AlternativeText { get; }
        public float Width { get; }
        public float Height { get; }

        public InlineShapeSettings(InlineShape shape)
        {
            AlternativeText = shape.AlternativeText;
            Width = shape.Width;
            Height = shape.Height;
        }

        public void CopySettingsTo(InlineShape shape)
        {
            shape.AlternativeText = AlternativeText;
            shape.Width = Width;
            shape.Height = Height;
        }
    }
}
