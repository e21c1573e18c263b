/*
 * Date formats, each holding its format pattern in a Description attribute.
 */
using System.ComponentModel;

namespace Syvetia.Office.Common.Enums
{
    public enum DateFormat
    {
        [Description("yyyy-MM-dd")]
        IsoShortDate = 0,
    }
}
