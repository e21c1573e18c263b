/*
 * Names the two kinds of consultant inspection data, each with display text held in a Description
 * attribute.
 */
using System.ComponentModel;

namespace Syvetia.MSExcel.Enums
{
    public enum DataType
    {
        [Description("Consultant Inspection Actions")]
        ConsultantInspectionActions,

        [Description("Consultant Inspection Site Reports")]
        ConsultantInspectionSiteReports
    }
}
