/*
 * One non-working date of a calendar pending import.
 */
using System;

namespace Syvetia.MsProject.Models
{
    public class ProjectNonWorkingDatePendingImport
    {
        public DateTime NonWorkingDate { get; set; }
    }
}
