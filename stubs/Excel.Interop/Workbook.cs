// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model). A plain in-memory workbook: sheets of cell values,
// worksheet custom properties and the workbook's custom XML parts, with only the members the add-in calls plus the few a
// host uses to open, select, edit and save (Open, Activate, Select, Union, get_Range, Save). A workbook is read from and
// written to a JSON file a tester can write by hand; stubs/ExcelHost/Sample.workbook.json shows the format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlReferenceStyle
    {
        xlA1 = 1
    }

    public interface _Application
    {
        object ActiveSheet { get; }

        object Selection { get; }

        Workbook ActiveWorkbook { get; }

        Workbooks Workbooks { get; }
    }

    /// <summary>The application: the open workbook and, per sheet, the selected cells.</summary>
    public class ApplicationClass : _Application
    {
        public Workbook ActiveWorkbook { get; private set; }

        public Workbooks Workbooks { get; } = new Workbooks();

        public object ActiveSheet => ActiveWorkbook?.ActiveSheet;

        public object Selection => (ActiveSheet as Worksheet)?.Selection;

        public Workbook Open(string fileName)
        {
            ActiveWorkbook = Workbook.Load(fileName);
            Workbooks.List.Add(ActiveWorkbook);
            return ActiveWorkbook;
        }

        public Range Union(params Range[] ranges)
        {
            return new Range(ranges.SelectMany(r => r.Areas.List).ToList());
        }
    }

    public class Workbook
    {
        private readonly List<Worksheet> _worksheets = new List<Worksheet>();

        public string FullName { get; private set; }

        public string Name => Path.GetFileName(FullName);

        public Sheets Worksheets => new Sheets(_worksheets);

        public object ActiveSheet { get; internal set; }

        /// <summary>Custom XML parts as Office keeps them with the workbook: the stored XML by part id.</summary>
        public CustomXMLParts CustomXMLParts { get; } = new CustomXMLParts();

        public void Save()
        {
            SaveAs(FullName);
        }

        public void SaveAs(string fileName)
        {
            FullName = Path.GetFullPath(fileName);
            var file = new JObject
            {
                ["ActiveSheet"] = (ActiveSheet as Worksheet)?.Name,
                ["Sheets"] = new JArray(_worksheets.Select(ws => ws.ToJson())),
                ["CustomXMLParts"] = new JArray(CustomXMLParts.Parts.Select(p => new JObject { ["Id"] = p.Id, ["XML"] = p.XML })),
            };
            File.WriteAllText(FullName, file.ToString(Formatting.Indented));
        }

        public static Workbook Load(string fileName)
        {
            var file = JObject.Parse(File.ReadAllText(fileName));
            var workbook = new Workbook { FullName = Path.GetFullPath(fileName) };
            foreach (JObject sheet in file["Sheets"] ?? new JArray())
            {
                workbook._worksheets.Add(Worksheet.FromJson(workbook, sheet));
            }
            foreach (JObject part in file["CustomXMLParts"] ?? new JArray())
            {
                workbook.CustomXMLParts.Parts.Add(new CustomXMLPart(workbook.CustomXMLParts, (string)part["Id"], (string)part["XML"]));
            }
            if (workbook._worksheets.Count == 0)
            {
                workbook._worksheets.Add(new Worksheet(workbook, "Sheet1"));
            }
            var active = (string)file["ActiveSheet"];
            workbook.ActiveSheet = workbook._worksheets.FirstOrDefault(ws => ws.Name == active) ?? workbook._worksheets[0];
            return workbook;
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> List = new List<Workbook>();

        /// <summary>By 1-based index or by name.</summary>
        public Workbook this[object Index] => Index is string name ? List.First(wb => wb.Name == name) : List[Convert.ToInt32(Index) - 1];
    }

    public class Sheets : IEnumerable
    {
        private readonly List<Worksheet> _worksheets;

        internal Sheets(List<Worksheet> worksheets)
        {
            _worksheets = worksheets;
        }

        /// <summary>By 1-based index or by name.</summary>
        public object this[object Index] => Index is string name ? _worksheets.First(ws => ws.Name == name) : _worksheets[Convert.ToInt32(Index) - 1];

        public IEnumerator GetEnumerator() => _worksheets.GetEnumerator();
    }

    public class Worksheet
    {
        public const int MaxRows = 1048576;
        public const int MaxColumns = 16384;

        internal readonly Dictionary<(int Row, int Column), object> Values = new Dictionary<(int Row, int Column), object>();

        internal Worksheet(Workbook parent, string name)
        {
            Parent = parent;
            Name = name;
            Selection = new Range(this, 1, 1, 1, 1);
        }

        /// <summary>
        /// Any string is accepted as a sheet name in this stub. Excel throws when a name is empty,
        /// longer than 31 characters, holds a character such as / ? * [ ] or matches another
        /// sheet's name.
        /// </summary>
        public string Name { get; set; }

        public Workbook Parent { get; }

        public CustomProperties CustomProperties { get; } = new CustomProperties();

        /// <summary>The cells selected on this sheet; the application's Selection while the sheet is active.</summary>
        internal Range Selection { get; set; }

        public Range Cells => new Range(this, 1, 1, MaxRows, MaxColumns);

        /// <summary>From the first to the last row and column that hold a value (A1 on an empty sheet).</summary>
        public Range UsedRange
        {
            get
            {
                if (Values.Count == 0)
                {
                    return new Range(this, 1, 1, 1, 1);
                }
                int top = Values.Keys.Min(k => k.Row), left = Values.Keys.Min(k => k.Column);
                return new Range(this, top, left, Values.Keys.Max(k => k.Row) - top + 1, Values.Keys.Max(k => k.Column) - left + 1);
            }
        }

        /// <summary>The block from Cell1 to Cell2, each a Range or an A1 address ("B2", or "A1:C3" alone).</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            var first = Cell1 as Range ?? ParseAddress((string)Cell1);
            var last = Cell2 == null ? first : Cell2 as Range ?? ParseAddress((string)Cell2);
            int top = Math.Min(first.Row, last.Row), left = Math.Min(first.Column, last.Column);
            int bottom = Math.Max(first.Row + first.RowCount, last.Row + last.RowCount) - 1;
            int right = Math.Max(first.Column + first.ColumnCount, last.Column + last.ColumnCount) - 1;
            return new Range(this, top, left, bottom - top + 1, right - left + 1);
        }

        public void Activate()
        {
            Parent.ActiveSheet = this;
        }

        private Range ParseAddress(string address)
        {
            var ends = address.Replace("$", "").Split(':').Select(cell =>
            {
                var letters = new string(cell.TakeWhile(char.IsLetter).ToArray()).ToUpperInvariant();
                var column = letters.Aggregate(0, (n, c) => n * 26 + c - 'A' + 1);
                return new Range(this, int.Parse(cell.Substring(letters.Length)), column, 1, 1);
            }).ToList();
            return ends.Count == 1 ? ends[0] : get_Range(ends[0], ends[1]);
        }

        internal JObject ToJson()
        {
            var rows = new JArray();
            var used = Values.Count == 0 ? 0 : Values.Keys.Max(k => k.Row);
            var width = Values.Count == 0 ? 0 : Values.Keys.Max(k => k.Column);
            for (var row = 1; row <= used; row++)
            {
                var cells = Enumerable.Range(1, width).Select(column => Values.TryGetValue((row, column), out var value) ? value : null).ToList();
                while (cells.Count > 0 && cells[cells.Count - 1] == null) cells.RemoveAt(cells.Count - 1);
                rows.Add(new JArray(cells.Select(v => new JValue(v))));
            }
            return new JObject
            {
                ["Name"] = Name,
                ["CustomProperties"] = new JObject(CustomProperties.Properties.Select(p => new JProperty(p.Name, p.Value))),
                ["Rows"] = rows,
            };
        }

        internal static Worksheet FromJson(Workbook parent, JObject json)
        {
            var sheet = new Worksheet(parent, (string)json["Name"]);
            foreach (var property in (json["CustomProperties"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                sheet.CustomProperties.Add(property.Name, ((JValue)property.Value).Value);
            }
            var row = 0;
            foreach (JArray cells in json["Rows"] ?? new JArray())
            {
                row++;
                var column = 0;
                foreach (JValue cell in cells)
                {
                    column++;
                    sheet.SetValue(row, column, cell.Value is long whole ? (double)whole : cell.Value);
                }
            }
            return sheet;
        }

        /// <summary>As Excel stores a typed value: numbers as double, an empty string as an empty cell.</summary>
        internal void SetValue(int row, int column, object value)
        {
            if (value == null || value as string == "")
            {
                Values.Remove((row, column));
                return;
            }
            Values[(row, column)] = value is int || value is long || value is decimal || value is float ? Convert.ToDouble(value) : value;
        }
    }

    /// <summary>A block of cells (or several, see Areas). Indexes are relative to the block's top-left cell, as in Excel.</summary>
    public class Range
    {
        internal enum CountOf { Cells, Rows, Columns }

        private readonly List<Range> _areas;
        private readonly CountOf _countOf;

        internal Range(Worksheet worksheet, int row, int column, int rowCount, int columnCount, CountOf countOf = CountOf.Cells)
        {
            Worksheet = worksheet;
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
            _countOf = countOf;
        }

        internal Range(List<Range> areas) : this(areas[0].Worksheet, areas[0].Row, areas[0].Column, areas[0].RowCount, areas[0].ColumnCount)
        {
            _areas = areas;
        }

        internal int RowCount { get; }

        internal int ColumnCount { get; }

        public Worksheet Worksheet { get; }

        public int Row { get; }

        public int Column { get; }

        public object this[object RowIndex, object ColumnIndex]
        {
            get => new Range(Worksheet, Row + Convert.ToInt32(RowIndex) - 1, Column + Convert.ToInt32(ColumnIndex) - 1, 1, 1);
            set => Worksheet.SetValue(Row + Convert.ToInt32(RowIndex) - 1, Column + Convert.ToInt32(ColumnIndex) - 1, value);
        }

        public Range Cells => new Range(Worksheet, Row, Column, RowCount, ColumnCount);

        public Range Rows => new Range(Worksheet, Row, Column, RowCount, ColumnCount, CountOf.Rows);

        public Range Columns => new Range(Worksheet, Row, Column, RowCount, ColumnCount, CountOf.Columns);

        /// <summary>Of the first area, as in Excel.</summary>
        public int Count => _countOf == CountOf.Rows ? RowCount : _countOf == CountOf.Columns ? ColumnCount : RowCount * ColumnCount;

        public Areas Areas => new Areas(_areas ?? new List<Range> { this });

        /// <summary>One cell's value, or a 1-based [row, column] array for a block.</summary>
        public object Value
        {
            get
            {
                if (RowCount == 1 && ColumnCount == 1)
                {
                    return Worksheet.Values.TryGetValue((Row, Column), out var value) ? value : null;
                }
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { RowCount, ColumnCount }, new[] { 1, 1 });
                for (var r = 0; r < RowCount; r++)
                    for (var c = 0; c < ColumnCount; c++)
                        values[r + 1, c + 1] = Worksheet.Values.TryGetValue((Row + r, Column + c), out var value) ? value : null;
                return values;
            }
            // In this stub every cell of the block gets the same value, even when that value is an
            // array. Excel spreads a two-dimensional array over the block, one element per cell.
            set
            {
                for (var r = 0; r < RowCount; r++)
                    for (var c = 0; c < ColumnCount; c++)
                        Worksheet.SetValue(Row + r, Column + c, value);
            }
        }

        /// <summary>
        /// In this stub Value2 gives exactly what Value gives. In Excel, Value2 gives dates and
        /// currency as plain doubles, where Value gives DateTime and decimal.
        /// </summary>
        public object Value2
        {
            get => Value;
            set => Value = value;
        }

        /// <summary>
        /// RangeValueDataType is ignored in this stub. In Excel some of its values give other forms
        /// of the contents, such as an XML string.
        /// </summary>
        public object get_Value(object RangeValueDataType = null)
        {
            return Value;
        }

        /// <summary>
        /// ReferenceStyle, External and RelativeTo are ignored in this stub, so the result is
        /// always an A1 address without a workbook or sheet name. In Excel, External set to true
        /// puts the workbook and sheet names in front of the address.
        /// </summary>
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            bool rowAbsolute = RowAbsolute == null || RowAbsolute == Type.Missing || Convert.ToBoolean(RowAbsolute);
            bool columnAbsolute = ColumnAbsolute == null || ColumnAbsolute == Type.Missing || Convert.ToBoolean(ColumnAbsolute);
            string Cell(int row, int column) => (columnAbsolute ? "$" : "") + ColumnName(column) + (rowAbsolute ? "$" : "") + row;
            return string.Join(",", Areas.List.Select(a => a.RowCount == 1 && a.ColumnCount == 1
                ? Cell(a.Row, a.Column)
                : Cell(a.Row, a.Column) + ":" + Cell(a.Row + a.RowCount - 1, a.Column + a.ColumnCount - 1)));
        }

        /// <summary>Address[ReferenceStyle: ...] as C# reads Excel's parameterised property.</summary>
        public RangeAddress Address => new RangeAddress(this);

        /// <summary>Makes this block the selection of its sheet.</summary>
        public void Select()
        {
            // In this stub the sheet does not have to be active. Excel throws when Select is
            // called on a range whose sheet is not the active one.
            Worksheet.Selection = this;
        }

        private static string ColumnName(int column)
        {
            var name = "";
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }
    }

    public class RangeAddress
    {
        private readonly Range _range;

        internal RangeAddress(Range range)
        {
            _range = range;
        }

        public string this[object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null]
            => _range.get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);
    }

    public class Areas
    {
        internal Areas(List<Range> areas)
        {
            List = areas;
        }

        internal List<Range> List { get; }

        public int Count => List.Count;
    }

    public class CustomProperties : IEnumerable
    {
        internal readonly List<CustomProperty> Properties = new List<CustomProperty>();

        public CustomProperty this[object Index] => Properties[Convert.ToInt32(Index) - 1];

        public CustomProperty Add(string Name, object Value)
        {
            var property = new CustomProperty { Name = Name, Value = Value };
            Properties.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator() => Properties.ToList().GetEnumerator();
    }

    public class CustomProperty
    {
        internal CustomProperty()
        {
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }
}

namespace Microsoft.Office.Interop.Excel
{
    // Office keeps CustomXMLParts and CustomXMLPart in Microsoft.Office.Core; this stand-in declares them beside the
    // workbook so that it needs no other assembly (the add-in reaches them only through Workbook.CustomXMLParts).
    public class CustomXMLParts
    {
        internal readonly List<CustomXMLPart> Parts = new List<CustomXMLPart>();

        public int Count => Parts.Count;

        public CustomXMLPart this[object Index] => Parts[Convert.ToInt32(Index) - 1];

        /// <summary>
        /// In this stub the XML is stored without being parsed. Office rejects XML that is not well
        /// formed when the part is added.
        /// </summary>
        public CustomXMLPart Add(string XML)
        {
            var part = new CustomXMLPart(this, "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}", XML);
            Parts.Add(part);
            return part;
        }

        /// <summary>The parts whose root element is in the namespace.</summary>
        public CustomXMLParts SelectByNamespace(string NamespaceURI)
        {
            var selected = new CustomXMLParts();
            selected.Parts.AddRange(Parts.Where(p => System.Xml.Linq.XDocument.Parse(p.XML).Root?.Name.NamespaceName == NamespaceURI));
            return selected;
        }
    }

    public class CustomXMLPart
    {
        private readonly CustomXMLParts _parent;

        internal CustomXMLPart(CustomXMLParts parent, string id, string xml)
        {
            _parent = parent;
            Id = id;
            XML = xml;
        }

        public string Id { get; }

        public string XML { get; }

        public void Delete()
        {
            _parent.Parts.Remove(this);
        }
    }
}
