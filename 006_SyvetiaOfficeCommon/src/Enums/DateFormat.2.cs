using System.ComponentModel;

namespace Syvetia.Office.Common.Enums;
/// <summary>
/// Each value's Description attribute holds its .NET format string.
/// </summary>
public enum DateFormat
{
    [Description("yyyy-MM-dd")]
    IsoShortDate,
}
