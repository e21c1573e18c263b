/*
 * Accepted states of a risk, numbered 0 to 3. Active shows as Open and ClosedOut as Closed.
 */
using System.ComponentModel;

namespace Syvetia.MSExcel.Enums
{
    public enum RiskAcceptedStatus
    {
        Unknown = 0,
        [Description("Open")]
        [AlternateEnumName("Open")]
        Active = 1,
        [Description("Closed")]
        [AlternateEnumName("Closed")]
        ClosedOut = 2,
        Pending = 3
    }
}
