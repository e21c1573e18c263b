/*
 * Widget categories stored as a byte, with display labels; values are non-sequential and
 * declaration order differs from numeric order.
 */
using System.ComponentModel;

namespace Syvetia.MSWord.API.Enums
{
    public enum WidgetCategory : byte
    {        
        [Description("Time")]
        Time          = 0,
        [Description("Cost")]
        Cost          = 1,
        [Description("Quality")]
        Quality       = 3,
        [Description("HSE")]
        Hse           = 2,
        [Description("RFIs")]
        Relationships = 4,
        
        [Description("R&O")]
        RiskAndOpportunity = 10,
        General       = 13,
        Carbon        = 11,
        QualityAssurance = 12,

        /// <summary>
        /// Rfi and Financial are aliases of 4 and 1, not new categories.
        /// </summary>
        Rfi           = Relationships,
        Financial     = Cost,
    }
}
