// Stand-in for Word's Application (_Application), Documents and Selection: one in-memory Word
// holding the documents the host opened, with only the members the add-in calls.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public interface _Application
    {
        Documents Documents { get; }

        Document ActiveDocument { get; }

        Selection Selection { get; }

        /// <summary>Late-bound in Word; read by reflection for IsAutosaveEvent.</summary>
        object WordBasic { get; }
    }

    public class Application : _Application
    {
        public Application()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; }

        public Document ActiveDocument => Documents.Active;

        /// <summary>The selection in the active document (null when no document is open).</summary>
        public Selection Selection => ActiveDocument?.Selection;

        public object WordBasic { get; } = new WordBasic();
    }

    /// <summary>Word's WordBasic object, with the one property the add-in reads.</summary>
    public class WordBasic
    {
        /// <summary>1 while Word autosaves; the host stand-in never autosaves.</summary>
        public int IsAutosaveEvent { get; set; }
    }

    public class Documents : IEnumerable
    {
        private readonly Application application;
        private readonly List<Document> documents = new List<Document>();

        internal Documents(Application application)
        {
            this.application = application;
        }

        internal Document Active { get; private set; }

        public int Count => documents.Count;

        /// <summary>A document by name.</summary>
        public Document this[object Index] => documents.First(document => document.Name == (string)Index);

        /// <summary>Opens the file (a new empty document when it does not exist) and activates it.</summary>
        public Document Open(string FileName)
        {
            var document = File.Exists(FileName) ? DocumentFile.Load(FileName) : new Document(FileName);
            documents.Add(document);
            Active = document;
            return document;
        }

        public IEnumerator GetEnumerator()
        {
            return documents.ToList().GetEnumerator();
        }
    }

    public class Selection
    {
        private Range range;

        internal Selection(Document document)
        {
            Document = document;
            range = new Range(document, 0, 0);
        }

        public Document Document { get; }

        /// <summary>A new range over the selected content.</summary>
        public Range Range => new Range(Document, range.Start, range.End);

        public InlineShapes InlineShapes => range.InlineShapes;

        public Tables Tables => range.Tables;

        public bool HasChildShapeRange => false;

        /// <summary>Selects the blocks Start..End-1; Start == End places the cursor before block Start.</summary>
        public void SetRange(int Start, int End)
        {
            range = new Range(Document, Start, End);
        }
    }
}
