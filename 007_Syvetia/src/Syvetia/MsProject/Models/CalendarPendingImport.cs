/*
 * A named calendar to import with its non-working dates. The list starts empty, and a flag marks
 * the project calendar.
 */
using System.Collections.Generic;

namespace Syvetia.MsProject.Models
{
    public class CalendarPendingImport
    {
        public CalendarPendingImport()
        {
            NonWorkingDates = new List<ProjectNonWorkingDatePendingImport>();
        }
        public bool IsProjectCalendar { get; set; }
        public List<ProjectNonWorkingDatePendingImport> NonWorkingDates { get; set; }
        public string Name { get; set; }
    }
}
