/*
 * Person reference extending ExternalReference with first and last name and a company reference.
 */
namespace Syvetia.Office.Common.API.Models.Contacts
{
    public class PersonReferenceModel :
        ExternalReference
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public CompanyReferenceModel Company { get; set; }
    }
}
