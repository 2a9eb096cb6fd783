/*
 * Builds TimeSlice ranges in UTC for today, yesterday, the last N days, and the current week,
 * month or year in a time zone. DateTimeFactory gives each start, and each end is the start of the
 * following period.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using System;
using System.Globalization;


namespace Tallarel.Core.App.Helper.Utils
{
    public static class TimeSliceFactory
    {
        public static TimeSlice CurrentMonthUtc(TimeZoneInfo tz)
        {
            // A month's length varies and the zone offset can differ between two month starts. For
            // that reason the month end is computed in local time, unlike the week and year ends.
            var startUtc = DateTimeFactory.MonthStartUtc(tz);
            // The end is the next local month start, converted back to UTC.
            var endUtc = TimeZoneInfo.ConvertTimeToUtc(
                TimeZoneInfo.ConvertTimeFromUtc(startUtc, tz).AddMonths(1), tz);
            return new TimeSlice(startUtc, endUtc);
        }

        public static TimeSlice CurrentWeekUtc(
            TimeZoneInfo currentTz,
            CultureInfo ci)
        {
            var weekStart = DateTimeFactory.WeekStartUtc(currentTz, ci);
            const int daysPerWeek = 7;
            // The end is the UTC start plus seven 24-hour days.
            var weekEnd = weekStart.AddDays(daysPerWeek);
            return new TimeSlice(weekStart, weekEnd);
        }

        public static TimeSlice CurrentYearUtc(TimeZoneInfo tz)
        {
            var yearStartUtc = DateTimeFactory.YearStartUtc(tz);
            var yearEndutc = yearStartUtc.AddYears(1);
            return new TimeSlice(yearStartUtc, yearEndutc);
        }

        public static TimeSlice LastDays(
            int pastDays,
            TimeZoneInfo tz)
        {
            // With pastDays = 3, the range runs from local midnight three days ago up to the next
            // local midnight, which covers four days including today. A pastDays of 0 gives the
            // same range as TodayUtc.
            var start = DateTimeFactory.DateUtc(tz).AddDays(-1*pastDays);
            var end = DateTimeFactory.DateUtc(tz).AddDays(1);   //+1 so it will include 'today' as well
            return new TimeSlice(start, end);
        }

        public static TimeSlice TodayUtc(TimeZoneInfo tz)
        {
            var startUtc = DateTimeFactory.DateUtc(tz);
            var endUtc = startUtc.AddDays(1);
            return new TimeSlice(startUtc, endUtc);
        }

        public static TimeSlice YesterdayUtc(TimeZoneInfo tz)
        {
            // Yesterday ends at today's local midnight, which is also where TodayUtc starts.
            var endYesterdayUtc = DateTimeFactory.DateUtc(tz);
            var startYestredayUtc = endYesterdayUtc.AddDays(-1);
            return new TimeSlice(startYestredayUtc, endYesterdayUtc);
        }
    }
}
