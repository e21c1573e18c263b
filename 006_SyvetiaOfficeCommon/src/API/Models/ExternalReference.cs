/*
 * Reference made of a nullable integer id and a vendor code string.
 */
namespace Syvetia.Office.Common.API.Models
{
    public class ExternalReference
    {
        public int? Id { get; set; }
        public string VendorCode { get; set; }
    }
}
