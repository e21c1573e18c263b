/*
 * KPI kinds with display labels; Hse is 2 and Quality 3, so declaration order differs from numeric
 * order.
 */
using System.ComponentModel;

namespace Syvetia.MSWord.API.Enums
{
    public enum Kpi
    {
        [Description("Time")]
        Time = 0,
        [Description("Cost")]
        Cost = 1,
        [Description("Quality")]
        Quality = 3,
        [Description("HSE")]
        Hse = 2,
        [Description("Relationships")]
        Relationships = 4
    }
}
