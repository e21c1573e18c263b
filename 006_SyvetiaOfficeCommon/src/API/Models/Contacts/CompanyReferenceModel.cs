/*
 * Company reference that adds nothing to ExternalReferenceWithName's id, vendor code and name.
 */
namespace Syvetia.Office.Common.API.Models.Contacts
{
    public class CompanyReferenceModel :
        ExternalReferenceWithName
    {
    }
}
