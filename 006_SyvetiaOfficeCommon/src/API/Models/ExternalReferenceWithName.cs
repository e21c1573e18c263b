/*
 * ExternalReference plus a name; the base class of CompanyReferenceModel.
 */
namespace Syvetia.Office.Common.API.Models
{
    public class ExternalReferenceWithName :
        ExternalReference
    {
        public string Name { get; set; }
    }
}
