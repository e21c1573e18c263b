/*
 * Turns a quick date option into a from and to date computed from the local date.
 */
using System;
using Syvetia.MSWord.Enums;

namespace Syvetia.MSWord.Utilities
{
    public static class DateUtils
    {
        /// <summary>
        /// The from and to dates of a quick option, worked out from today (weeks start on Monday).
        /// AllTime and Custom give no dates.
        /// </summary>
        public static (DateTime?, DateTime?) GetDatesForQuickOption(DateSelectionType selectionType)
        {
            // DateTime.Today is local midnight, so every result has a zero time part and each
            // range ends at the start of its last day.
            var today = DateTime.Today;
            // DayOfWeek counts Sunday as 0, so adding 6 and taking the remainder by 7 gives the
            // days since Monday. Wednesday is 3: (3+6)%7 = 2, two days back. Sunday is 0: (0+6)%7
            // = 6, back to the previous Monday.
            var startOfWeek = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
            var startOfMonth = new DateTime(today.Year, today.Month, 1);

            switch (selectionType)
            {
                case DateSelectionType.ThisWeek:
                    return (startOfWeek, startOfWeek.AddDays(6));
                case DateSelectionType.LastWeek:
                    return (startOfWeek.AddDays(-7), startOfWeek.AddDays(-1));
                case DateSelectionType.ThisMonth:
                    // The last day of the month is the first of the next month minus one day, so a
                    // February start gives the day before 1 March, which is 28 or 29 February.
                    return (startOfMonth, startOfMonth.AddMonths(1).AddDays(-1));
                case DateSelectionType.LastMonth:
                    // Last month ends the day before this month's first.
                    return (startOfMonth.AddMonths(-1), startOfMonth.AddDays(-1));
                case DateSelectionType.ThisYear:
                    return (new DateTime(today.Year, 1, 1), new DateTime(today.Year, 12, 31));
                case DateSelectionType.LastYear:
                    return (new DateTime(today.Year - 1, 1, 1), new DateTime(today.Year - 1, 12, 31));
                case DateSelectionType.NextMonth:
                    return (startOfMonth.AddMonths(1), startOfMonth.AddMonths(2).AddDays(-1));
                case DateSelectionType.MonthBeforeLast:
                    return (startOfMonth.AddMonths(-2), startOfMonth.AddMonths(-1).AddDays(-1));
                // Any option not handled above also gets no dates.
                default:
                    return (null, null);
            }
        }
    }
}
