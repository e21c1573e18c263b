// Stand-in for Word's Table/Tables and InlineShape/InlineShapes: tables with their description and
// cell texts, and inline pictures with their alternative text and size.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Table : Block
    {
        internal Table(Document document, List<List<string>> cells)
        {
            Document = document;
            Cells = cells;
        }

        internal Document Document { get; }

        /// <summary>The table's description (alternative text), tblDescription in OOXML.</summary>
        public string Descr { get; set; }

        /// <summary>The cell texts, row by row.</summary>
        public List<List<string>> Cells { get; }

        public Range Range
        {
            get
            {
                var index = Document.Blocks.IndexOf(this);
                return new Range(Document, index, index + 1);
            }
        }

        internal override string Text => string.Join("\t", Cells.SelectMany(row => row));
    }

    public class Tables : IEnumerable
    {
        private readonly List<Table> tables;

        internal Tables(IEnumerable<Table> tables)
        {
            this.tables = tables.ToList();
        }

        public int Count => tables.Count;

        /// <summary>1-based, as in Word.</summary>
        public Table this[int Index] => tables[Index - 1];

        public IEnumerator GetEnumerator()
        {
            return tables.GetEnumerator();
        }
    }

    public class InlineShape
    {
        internal InlineShape(byte[] data)
        {
            Data = data;
            // a PNG gives its pixel size in its header; shown at 96 dpi (0.75 point a pixel)
            if (data.Length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                Width = ((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19]) * 0.75f;
                Height = ((data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]) * 0.75f;
            }
        }

        internal Paragraph Paragraph { get; set; }

        internal Document Document { get; set; }

        /// <summary>The picture's bytes as inserted.</summary>
        public byte[] Data { get; }

        public string AlternativeText { get; set; } = "";

        public float Width { get; set; }

        public float Height { get; set; }

        public Range Range
        {
            get
            {
                var index = Document.Blocks.IndexOf(Paragraph);
                return new Range(Document, index, index + 1);
            }
        }
    }

    public class InlineShapes : IEnumerable
    {
        private readonly Range range;
        private readonly List<InlineShape> shapes;

        internal InlineShapes(Range range, IEnumerable<InlineShape> shapes)
        {
            this.range = range;
            this.shapes = shapes.ToList();
        }

        public int Count => shapes.Count;

        /// <summary>1-based, as in Word.</summary>
        public InlineShape this[int Index] => shapes[Index - 1];

        /// <summary>Puts the picture file in a paragraph of its own in place of Range (or of this collection's range).</summary>
        public InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null)
        {
            var target = Range as Range ?? range;
            var shape = DocumentFile.NewPicture(target.Document, File.ReadAllBytes(FileName));
            target.Replace(new Block[] { shape.Paragraph });
            return shape;
        }

        public IEnumerator GetEnumerator()
        {
            return shapes.GetEnumerator();
        }
    }
}
