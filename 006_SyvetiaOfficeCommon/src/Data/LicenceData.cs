/*
 * Holds a licence's optional numeric id and a reference to its owning company.
 */
using Syvetia.Office.Common.API;

namespace Syvetia.Office.Common.Data
{
    public class LicenceData
    {
        public int? LicenceId { get; set; }
        public BasicReferenceModel<int> LicenceCompany { get; set; }
    }
}
