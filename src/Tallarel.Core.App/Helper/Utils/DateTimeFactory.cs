/*
 * Computes the UTC instants of local calendar boundaries in a time zone: the start of the day,
 * week, month and year. Each one converts the current time into the zone, truncates it to the
 * boundary in local time, and converts the result back to UTC. The overloads that take a local
 * time make the result independent of the clock. The parameterless ones read DateTime.UtcNow.
 * FindNextDayMatchingCronData instead finds the next weekly weekday and time, using
 * SystemTime.UtcNow.
 */
using System;
using Tallarel.Core.Domain.Model.Utils.Time;


namespace Tallarel.Core.App.Helper.Utils
{
    public class DateTimeFactory
    {
        public static DateTime DateUtc(
            TimeZoneInfo tz)
        {
            var dtTz = NowInTz(tz);
            return DateUtc(tz, dtTz);
        }

        /// <summary>
        /// Takes the local midnight of dtTz and converts it to UTC. For example, 10:30 local time
        /// in a UTC+2 zone gives 00:00 local, which is 22:00 UTC on the previous day.
        /// </summary>
        public static DateTime DateUtc(
            TimeZoneInfo tz,
            DateTime dtTz)
        {
            var todayTz = dtTz.Date;
            return TzToUtc(tz, todayTz);
        }

        public static DateTime FindNextDayMatchingCronData(CronData data)
        {
            return FindNextDayMatchingCronData(data, SystemTime.UtcNow);
        }
        
        /// <summary>
        /// Steps a day at a time until the weekday matches and the target time is still ahead;
        /// after the first step the time is midnight, so any later day with the right weekday
        /// matches.
        /// </summary>
        public static DateTime FindNextDayMatchingCronData(CronData data, DateTime fromDate)
        {
            // The loop runs at most seven times, because some day within seven steps has the
            // target weekday. For example, starting Monday 10:00 with a target of Monday 09:00,
            // the time has already passed, so the loop steps through the week and returns the
            // following Monday at 09:00. With a target of Monday 11:00, it returns the same day at
            // 11:00.
            while (!IsTodayNextDate(data, fromDate))
            {
                // Later days start at midnight, so only the weekday has to match.
                fromDate = fromDate.Date.AddDays(1);
                if (fromDate.DayOfWeek == data.DayOfWeek)
                {
                    break;
                }
            }

            // The time of day is added to the date with no time zone conversion. The parameterless
            // overload passes UTC, so in that case CronData.TimeOfDay is read as a UTC time.
            return fromDate.Date.Add(data.TimeOfDay);
        }

        public static DateTime MonthStartUtc(
            TimeZoneInfo tz)
        {
            var dtTz = NowInTz(tz);
            return MonthStartUtc(tz, dtTz);
        }

        public static DateTime MonthStartUtc(
            TimeZoneInfo tz,
            DateTime timeInTz)
        {
            // The new DateTime has Kind Unspecified, so ConvertTimeToUtc reads it as a time in tz.
            var monthStartTz = new DateTime(timeInTz.Year, timeInTz.Month, 1);
            return TzToUtc(tz, monthStartTz);
        }

        public static DateTime WeekStartUtc(
            TimeZoneInfo tz,
            System.Globalization.CultureInfo ci)
        {
            var dtTz = NowInTz(tz);
            return WeekStartUtc(tz, ci, dtTz);
        }

        public static DateTime WeekStartUtc(
            TimeZoneInfo tz,
            System.Globalization.CultureInfo ci,
            DateTime timeInTz)
        {
            var firstDayOfWeek = ci.DateTimeFormat.FirstDayOfWeek;
            var dayOfWeek = (int)timeInTz.DayOfWeek;
            // Adding 7 keeps the offset in the range 0 to 6. For example, if the week starts on
            // Monday (1) and today is Sunday (0), the offset is -1, which becomes 6, and the week
            // start is six days earlier.
            var daysOffset = dayOfWeek - (int)firstDayOfWeek;
            if (daysOffset < 0)
            {
                daysOffset += 7;
            }
            var todayTz = timeInTz.Date;
            var weekStarTz = todayTz.AddDays(-1 * daysOffset);
            return TzToUtc(tz, weekStarTz);
        }

        public static DateTime YearStartUtc(
            TimeZoneInfo tz)
        {
            var timeInTz = NowInTz(tz);
            return YearStartUtc(tz, timeInTz);
        }

        public static DateTime YearStartUtc(
            TimeZoneInfo tz,
            DateTime timeInTz)
        {
            var yearStart = new DateTime(timeInTz.Year, 1, 1);
            return TzToUtc(tz, yearStart);
        }

        private static bool IsTodayNextDate(CronData data, DateTime today)
        {
            // The comparison is strict, so a start time exactly equal to the target time counts as
            // already passed and moves on to a later week.
            return today.DayOfWeek == data.DayOfWeek
                   && data.TimeOfDay > today.TimeOfDay;
        }
        
        /// <summary>
        /// Reads DateTime.UtcNow directly, not SystemTime, so the boundary methods always use the
        /// real clock.
        /// </summary>
        private static DateTime NowInTz(
            TimeZoneInfo tz)
        {
            return UtcToTz(tz, DateTime.UtcNow);
        }

        private static DateTime TzToUtc(
            TimeZoneInfo tz,
            DateTime dt)
        {
            return TimeZoneInfo.ConvertTimeToUtc(dt, tz);
        }

        private static DateTime UtcToTz(
            TimeZoneInfo tz,
            DateTime dtInUtc)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(dtInUtc, tz);
        }
    }
}
