// The stand-in's document file: plain XML a tester can write by hand, e.g.
//   <document>
//     <p>Monthly report</p>
//     <table descr="widget id"><tr><td>Project</td><td>Value</td></tr></table>
//     <picture alt="widget id" width="300" height="200">base64 PNG</picture>
//     <property name="SyvetiaReport" type="boolean">true</property>
//     <customXmlPart id="{GUID}">&lt;DocumentData ... /&gt;</customXmlPart>
//   </document>
// and the reading of a flat OPC Word package (what Range.InsertXML receives).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    internal static class DocumentFile
    {
        private static readonly XNamespace Pkg = "http://schemas.microsoft.com/office/2006/xmlPackage";
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        private static readonly Dictionary<string, MsoDocProperties> PropertyTypes = new Dictionary<string, MsoDocProperties>
        {
            { "boolean", MsoDocProperties.msoPropertyTypeBoolean },
            { "string", MsoDocProperties.msoPropertyTypeString },
            { "number", MsoDocProperties.msoPropertyTypeNumber },
            { "date", MsoDocProperties.msoPropertyTypeDate },
            { "float", MsoDocProperties.msoPropertyTypeFloat }
        };

        internal static Document Load(string fileName)
        {
            var document = new Document(fileName);
            var properties = (DocumentPropertiesCollection)document.CustomDocumentProperties;
            var parts = (CustomXMLPartsCollection)document.CustomXMLParts;

            foreach (var element in XDocument.Load(fileName).Root.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "p":
                        document.Blocks.Add(new Paragraph(element.Value));
                        break;
                    case "table":
                        var table = new Table(document, element.Elements("tr").Select(row => row.Elements("td").Select(cell => cell.Value).ToList()).ToList());
                        table.Descr = (string)element.Attribute("descr");
                        document.Blocks.Add(table);
                        break;
                    case "picture":
                        var picture = NewPicture(document, Convert.FromBase64String(element.Value.Trim()));
                        picture.AlternativeText = (string)element.Attribute("alt") ?? "";
                        picture.Width = (float?)element.Attribute("width") ?? picture.Width;
                        picture.Height = (float?)element.Attribute("height") ?? picture.Height;
                        document.Blocks.Add(picture.Paragraph);
                        break;
                    case "property":
                        var type = PropertyTypes[(string)element.Attribute("type") ?? "string"];
                        properties.Add((string)element.Attribute("name"), false, type, ParseValue(type, element.Value));
                        break;
                    case "customXmlPart":
                        parts.Restore((string)element.Attribute("id"), element.Value);
                        break;
                }
            }
            return document;
        }

        internal static void Save(Document document, string fileName)
        {
            var root = new XElement("document");
            foreach (var block in document.Blocks)
            {
                if (block is Table table)
                {
                    root.Add(new XElement("table",
                        table.Descr == null ? null : new XAttribute("descr", table.Descr),
                        table.Cells.Select(row => new XElement("tr", row.Select(cell => new XElement("td", cell))))));
                }
                else if (((Paragraph)block).Picture is InlineShape picture)
                {
                    root.Add(new XElement("picture", new XAttribute("alt", picture.AlternativeText ?? ""),
                        new XAttribute("width", picture.Width.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("height", picture.Height.ToString(CultureInfo.InvariantCulture)),
                        Convert.ToBase64String(picture.Data)));
                }
                else
                {
                    root.Add(new XElement("p", block.Text));
                }
            }
            foreach (DocumentPropertyItem property in (DocumentPropertiesCollection)document.CustomDocumentProperties)
            {
                object value = property.Value;
                root.Add(new XElement("property", new XAttribute("name", property.Name),
                    new XAttribute("type", PropertyTypes.First(pair => pair.Value == property.Type).Key),
                    value is DateTime date ? date.ToString("o") : Convert.ToString(value, CultureInfo.InvariantCulture)));
            }
            foreach (CustomXMLPart part in document.CustomXMLParts)
            {
                root.Add(new XElement("customXmlPart", new XAttribute("id", part.Id), part.XML));
            }
            new XDocument(root).Save(fileName);
        }

        /// <summary>The body of the package's main part: its paragraphs (text only) and tables (description and cell texts).</summary>
        internal static IList<Block> ReadFlatOpcBody(string xml, Document document)
        {
            var mainPart = XDocument.Parse(xml).Root.Elements(Pkg + "part")
                .First(part => (string)part.Attribute(Pkg + "name") == "/word/document.xml");
            var body = mainPart.Element(Pkg + "xmlData").Element(W + "document").Element(W + "body");

            var blocks = new List<Block>();
            foreach (var element in body.Elements())
            {
                if (element.Name == W + "p")
                {
                    blocks.Add(new Paragraph(TextOf(element)));
                }
                else if (element.Name == W + "tbl")
                {
                    var cells = element.Elements(W + "tr")
                        .Select(row => row.Elements(W + "tc").Select(cell => string.Join("\n", cell.Elements(W + "p").Select(TextOf))).ToList())
                        .ToList();
                    var properties = element.Element(W + "tblPr");
                    blocks.Add(new Table(document, cells)
                    {
                        Descr = (string)properties?.Element(W + "tblDescription")?.Attribute(W + "val")
                    });
                }
            }
            return blocks;
        }

        internal static InlineShape NewPicture(Document document, byte[] data)
        {
            var shape = new InlineShape(data) { Document = document };
            shape.Paragraph = new Paragraph("", shape);
            return shape;
        }

        private static string TextOf(XElement paragraph)
        {
            return string.Concat(paragraph.Descendants(W + "t").Select(text => text.Value));
        }

        private static object ParseValue(MsoDocProperties type, string text)
        {
            switch (type)
            {
                case MsoDocProperties.msoPropertyTypeBoolean: return bool.Parse(text);
                case MsoDocProperties.msoPropertyTypeNumber: return int.Parse(text, CultureInfo.InvariantCulture);
                case MsoDocProperties.msoPropertyTypeFloat: return double.Parse(text, CultureInfo.InvariantCulture);
                case MsoDocProperties.msoPropertyTypeDate: return DateTime.Parse(text, CultureInfo.InvariantCulture);
                default: return text;
            }
        }
    }
}
