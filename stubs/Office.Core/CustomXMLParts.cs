// Stand-in for Office's Microsoft.Office.Core.CustomXMLParts and CustomXMLPart (XML parts stored in a
// document), with only the members the add-ins call; CustomXMLPartsCollection is an in-memory
// implementation for the host stand-ins.
using System.Collections;

namespace Microsoft.Office.Core
{
    public interface CustomXMLParts : IEnumerable
    {
        /// <summary>Adds a part holding the XML, with a new Id.</summary>
        CustomXMLPart Add(string XML);

        /// <summary>The part with this Id, or null.</summary>
        CustomXMLPart SelectByID(string Id);
    }

    public interface CustomXMLPart
    {
        string Id { get; }

        string XML { get; }

        void Delete();
    }
}
