/*
 * RFI filter enums for direction, status and timeliness.
 */
using System.ComponentModel;

namespace Syvetia.MSWord.API.Enums
{
    public enum RfiDirectionEnum
    {
        Sent = 0,
        Received = 1,
        All = 2
    }
    
    public enum RfiStatusEnum
    {
        /// <summary>
        /// All is -1 and Open is zero, so the default RfiStatusEnum is Open, labelled In Progress.
        /// </summary>
        All = -1,
        [Description("In Progress")]
        Open = 0,
        Closed = 1
    }
    
    public enum RfiTimelinessEnum
    {
        All = 0,
        [Description("On Time")]
        OnTime = 1,
        Overdue = 2,
        Pending = 3
    }
}
