/*
 * Extends ExternalReference with the same name and company fields as PersonReferenceModel, plus an
 * email address.
 */
namespace Syvetia.Office.Common.API.Models.Contacts
{
    public class SyncPersonReferenceModel :
        ExternalReference
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public CompanyReferenceModel Company { get; set; }
    }
}
