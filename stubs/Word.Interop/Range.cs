// Stand-in for Word's Range: a span of whole blocks of a document. A range is tied to the blocks at
// its ends, as a Word range follows its text, so edits elsewhere do not move it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdCollapseDirection
    {
        wdCollapseEnd = 0,
        wdCollapseStart = 1
    }

    public enum WdUnits
    {
        wdParagraph = 4
    }

    public class Range
    {
        private Block first;
        private Block last;
        // the block a collapsed range stands before (null: the end of the document)
        private Block at;
        private int lastStart;

        internal Range(Document document, int start, int end)
        {
            Document = document;
            start = Math.Max(0, Math.Min(start, document.Blocks.Count));
            end = Math.Max(start, Math.Min(end, document.Blocks.Count));
            Anchor(start, end);
        }

        public Document Document { get; }

        private List<Block> Blocks => Document.Blocks;

        public int Start
        {
            get
            {
                var index = first != null ? Blocks.IndexOf(first) : at != null ? Blocks.IndexOf(at) : Blocks.Count;
                return index < 0 ? Math.Min(lastStart, Blocks.Count) : lastStart = index;
            }
        }

        public int End
        {
            get
            {
                if (first == null)
                {
                    return Start;
                }
                var index = Blocks.IndexOf(last);
                return index < 0 ? Start : index + 1;
            }
        }

        /// <summary>Paragraph texts end with "\r"; a table gives its cells' texts.</summary>
        public string Text
        {
            get => string.Concat(Blocks.Skip(Start).Take(End - Start).Select(block => block.Text + "\r"));
            set => Replace(new Block[] { new Paragraph((value ?? "").TrimEnd('\r')) });
        }

        public InlineShapes InlineShapes => new InlineShapes(this, Content.OfType<Paragraph>().Where(paragraph => paragraph.Picture != null).Select(paragraph => paragraph.Picture));

        public Tables Tables => new Tables(Content.OfType<Table>());

        internal IEnumerable<Block> Content => Blocks.Skip(Start).Take(End - Start).ToList();

        /// <summary>Replaces the range with the paragraphs and tables of a flat OPC Word document.</summary>
        public void InsertXML(string XML, object Transform = null)
        {
            Replace(DocumentFile.ReadFlatOpcBody(XML, Document));
        }

        public int Delete()
        {
            var count = End - Start;
            Replace(new Block[0]);
            return count;
        }

        public void Collapse(WdCollapseDirection Direction = WdCollapseDirection.wdCollapseStart)
        {
            var position = Direction == WdCollapseDirection.wdCollapseStart ? Start : End;
            Anchor(position, position);
        }

        /// <summary>The range of the block(s) after this range.</summary>
        public Range Next(WdUnits Unit = WdUnits.wdParagraph, int Count = 1)
        {
            return End + Count > Blocks.Count ? null : new Range(Document, End, End + Count);
        }

        /// <summary>The range of the block(s) before this range.</summary>
        public Range Previous(WdUnits Unit = WdUnits.wdParagraph, int Count = 1)
        {
            return Start - Count < 0 ? null : new Range(Document, Start - Count, Start);
        }

        internal void Replace(IList<Block> blocks)
        {
            var start = Start;
            Blocks.RemoveRange(start, End - start);
            Blocks.InsertRange(start, blocks);
            Anchor(start, start + blocks.Count);
        }

        private void Anchor(int start, int end)
        {
            lastStart = start;
            first = end > start ? Blocks[start] : null;
            last = end > start ? Blocks[end - 1] : null;
            at = end > start || start >= Blocks.Count ? null : Blocks[start];
        }
    }
}
