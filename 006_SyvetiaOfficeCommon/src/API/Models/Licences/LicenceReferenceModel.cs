/*
 * Integer-keyed id and name reference with a flag marking the primary licence.
 */
using Syvetia.Office.Common.API.Enums;

namespace Syvetia.Office.Common.API.Models.Licences
{
    public class LicenceReferenceModel
        : BasicReferenceModel<int>
    {
        public bool IsPrimary { get; set; }
    }
}
