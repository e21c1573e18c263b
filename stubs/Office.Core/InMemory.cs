// In-memory implementations of the Office Core stand-in's interfaces (DocumentProperties,
// DocumentProperty, CustomXMLParts, CustomXMLPart) for the host stand-ins' documents and projects.
// A host saves a document by enumerating them (Name, Type, Value / Id, XML) and reopens it by adding
// them back (Add / Restore), so that what the add-ins store survives save and reopen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public class DocumentPropertiesCollection : DocumentProperties
    {
        private readonly List<DocumentPropertyItem> properties = new List<DocumentPropertyItem>();

        /// <summary>Adds a property of the given MsoDocProperties type (a string property when none is given).</summary>
        public DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null)
        {
            var item = new DocumentPropertyItem(this, Name, Type is MsoDocProperties type ? type : MsoDocProperties.msoPropertyTypeString, Value);
            properties.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return properties.ToList().GetEnumerator();
        }

        internal void Remove(DocumentPropertyItem item)
        {
            properties.Remove(item);
        }
    }

    public class DocumentPropertyItem : DocumentProperty
    {
        private readonly DocumentPropertiesCollection owner;

        internal DocumentPropertyItem(DocumentPropertiesCollection owner, string name, MsoDocProperties type, object value)
        {
            this.owner = owner;
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; }

        public MsoDocProperties Type { get; }

        public dynamic Value { get; set; }

        public void Delete()
        {
            owner.Remove(this);
        }
    }

    public class CustomXMLPartsCollection : CustomXMLParts
    {
        private readonly List<CustomXMLPartItem> parts = new List<CustomXMLPartItem>();

        /// <summary>Adds a part with a new Id, written as Office writes one: a GUID in braces.</summary>
        public CustomXMLPart Add(string XML)
        {
            return Restore("{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}", XML);
        }

        /// <summary>Adds back a part that was saved with this Id (for a host reopening a document).</summary>
        public CustomXMLPart Restore(string id, string xml)
        {
            var part = new CustomXMLPartItem(this, id, xml);
            parts.Add(part);
            return part;
        }

        public CustomXMLPart SelectByID(string Id)
        {
            return parts.FirstOrDefault(part => part.Id == Id);
        }

        public IEnumerator GetEnumerator()
        {
            return parts.ToList().GetEnumerator();
        }

        internal void Remove(CustomXMLPartItem part)
        {
            parts.Remove(part);
        }
    }

    public class CustomXMLPartItem : CustomXMLPart
    {
        private readonly CustomXMLPartsCollection owner;

        internal CustomXMLPartItem(CustomXMLPartsCollection owner, string id, string xml)
        {
            this.owner = owner;
            Id = id;
            XML = xml;
        }

        public string Id { get; }

        public string XML { get; }

        public void Delete()
        {
            owner.Remove(this);
        }
    }
}
