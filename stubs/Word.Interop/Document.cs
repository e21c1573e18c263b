// Stand-in for Word's Document (_Document): the document's content as a list of blocks (paragraphs,
// some holding an inline picture, and tables), its custom document properties and custom XML parts.
// Positions (Range.Start/End) count blocks, not characters.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public interface _Document
    {
        /// <summary>A DocumentProperties collection, typed object as in Word.</summary>
        object CustomDocumentProperties { get; }

        CustomXMLParts CustomXMLParts { get; }
    }

    public class Document : _Document
    {
        internal readonly List<Block> Blocks = new List<Block>();

        public Document(string fullName)
        {
            FullName = Path.GetFullPath(fullName);
            Selection = new Selection(this);
        }

        public string Name => Path.GetFileName(FullName);

        public string FullName { get; }

        public object CustomDocumentProperties { get; } = new DocumentPropertiesCollection();

        public CustomXMLParts CustomXMLParts { get; } = new CustomXMLPartsCollection();

        internal Selection Selection { get; }

        public Range Content => new Range(this, 0, Blocks.Count);

        public Tables Tables => Content.Tables;

        public InlineShapes InlineShapes => Content.InlineShapes;

        public Range Range(int Start, int End)
        {
            return new Range(this, Start, End);
        }

        /// <summary>The text of every paragraph (a picture's paragraph gives ""), in document order.</summary>
        public IEnumerable<string> ParagraphTexts => Blocks.OfType<Paragraph>().Select(paragraph => paragraph.Text);

        /// <summary>The blocks in order: each a string (a paragraph's text), a Table or an InlineShape.</summary>
        public IEnumerable<object> Items => Blocks.Select(block => block is Paragraph paragraph ? (object)paragraph.Picture ?? paragraph.Text : block);

        public void Save()
        {
            DocumentFile.Save(this, FullName);
        }
    }

    /// <summary>One block of a document: a paragraph or a table.</summary>
    public abstract class Block
    {
        internal abstract string Text { get; }
    }

    internal class Paragraph : Block
    {
        internal Paragraph(string text, InlineShape picture = null)
        {
            ParagraphText = text ?? "";
            Picture = picture;
        }

        internal string ParagraphText { get; }

        internal InlineShape Picture { get; }

        internal override string Text => ParagraphText;
    }
}
