using Syvetia.Office.Common.API;

namespace Syvetia.Office.Common.Data
{
    /// <summary>
    /// Licence details. LicenceId is nullable, so it can be left unset.
    /// </summary>
    public class LicenceData
    {
        public int? LicenceId { get; set; }
        
        public BasicReferenceModel<int> LicenceCompany { get; set; }
    }
}
