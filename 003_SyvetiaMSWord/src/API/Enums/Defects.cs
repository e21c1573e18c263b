/*
 * Defect status and timeliness filters; zero is All, and Closed is 3, not 2.
 */
using System.ComponentModel;

namespace Syvetia.MSWord.API.Enums
{
    public enum DefectCurrentStatus
    {
        All = 0,
        Open = 1,
        Closed = 3
    }
    
    public enum DefectTimelinessEnum
    {
        All = 0,
        [Description("On Time")]
        OnTime = 1,
        Overdue = 2
    }
}
