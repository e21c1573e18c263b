/*
 * Optional data items for the HSE event summary list widget; Description gives spaced labels, and
 * members without one display as their own names.
 */
using System.ComponentModel;

namespace Syvetia.MSWord.Models
{
    public enum HseEventSummaryListWidgetOptionalData
    {
        [Description("Agency Name")]
        AgencyName = 0,
        Conclusions = 1,
        [Description("Contributing Factors")]
        ContributingFactors = 2,
        [Description("Further Actions")]
        FurtherActions = 3,
        [Description("People Aspects")]
        PeopleAspects = 4,
        [Description("Person Responsible")]
        PersonResponsibleName = 5
    }
}
