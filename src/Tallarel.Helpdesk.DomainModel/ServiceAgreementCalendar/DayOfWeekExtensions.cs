using System;

namespace Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar
{
    /// <summary>
    /// Weekday arithmetic of the working calendar: weeks run Monday to Sunday (ISO), and moving by
    /// days wraps around the week.
    /// </summary>
    public static class DayOfWeekExtensions
    {
        /// <summary>
        /// The weekday the given number of days later (earlier when negative), e.g. Sunday + 1 is
        /// Monday and Monday - 1 is Sunday.
        /// </summary>
        public static DayOfWeek Add(this DayOfWeek day, int days)
        {
            return (DayOfWeek)((((int)day + days) % 7 + 7) % 7);
        }

        /// <summary>
        /// Orders weekdays as a calendar week does, Monday first and Sunday last: below zero when
        /// day comes before other, zero when they are the same day.
        /// </summary>
        public static int CompareAsCalendar(this DayOfWeek day, DayOfWeek other)
        {
            return IsoNumber(day).CompareTo(IsoNumber(other));
        }

        private static int IsoNumber(DayOfWeek day)
        {
            return day == DayOfWeek.Sunday ? 7 : (int)day;
        }
    }
}
