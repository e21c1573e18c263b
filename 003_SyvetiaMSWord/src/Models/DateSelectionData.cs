using System;
using Syvetia.MSWord.Enums;

namespace Syvetia.MSWord.Models
{
    /// <summary>
    /// The dates chosen in a date selector.
    /// </summary>
    public class DateSelectionData
    {
        public DateSelectionType? Type { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public bool? UseDefaultDates { get; set; }
    }
}
