/*
 * Status and timeliness filters for activity tracker widgets, where zero means All.
 */
using System.ComponentModel;

namespace Syvetia.MSWord.API.Enums
{
    public enum ActivityTrackerStatus
    {
        All = 0,
        [Description("In Progress")]
        InProgress = 1,
        Completed = 2
    }
    
    public enum ActivityTrackerTimeliness
    {
        All = 0,
        [Description("On Time")]
        OnTime = 1,
        Overdue = 2,
        /// <summary>
        /// Unset is an alias of All, so both names share the value 0.
        /// </summary>
        Unset = All
    }
}
