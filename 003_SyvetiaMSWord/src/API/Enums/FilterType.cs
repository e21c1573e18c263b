/*
 * Widget filter kinds, where Incidents is labelled Events and the trailing members are aliases.
 */
using System.ComponentModel;

namespace Syvetia.MSWord.API.Enums
{
    public enum FilterType
    {
        None = 0,
        Audits = 1,
        [Description("Events")]
        Incidents = 2,
        Program = 3,
        Defects = 4,
        [Description("Activity Tracker")]
        ActivityTracker = 5,
        
        /// <summary>
        /// Time equals Program, value 3.
        /// </summary>
        Time = Program,

        Audit = Audits,
        Incident = Incidents,
        Defect = Defects
    }
}
