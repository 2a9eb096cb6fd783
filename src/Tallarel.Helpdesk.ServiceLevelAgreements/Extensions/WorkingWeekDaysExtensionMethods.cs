/*
 * Calendar arithmetic over WeekDayWorkHours, a working span given by a start and an end weekday
 * plus times of day, which may run past midnight into the next weekday. The public extensions map
 * a concrete date onto such a span: its real start and end moments, the boundaries falling on that
 * date, the hours it contributes, and the latest span finished before a given moment.
 * GetLastWorkingDayBeforeDate walks backwards through days, and the private Try helpers decide
 * each match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Extensions
{
    public static class WorkingWeekDaysExtensionMethods
    {
        /// <summary>
        /// Returns the concrete end moment of the span that contains date. The date must fall on
        /// the start or the end weekday, otherwise ArgumentException is thrown.
        /// </summary>
        public static DateTime GetEndWithDate(this WeekDayWorkHours workingDay, DateTime date)
        {
            Require.IsTrue<ArgumentException>(new[] { workingDay.DayOfStart, workingDay.DayOfEnd }.Contains(date.Date.DayOfWeek),
                () => new ArgumentException("This date is not included in selected workingDay."));

            var result = new DateTime(date.Year, date.Month, date.Day, workingDay.End.Hours, workingDay.End.Minutes, workingDay.End.Seconds);
            // On the start weekday, the end lies on the next calendar day. For example, with a
            // span from Monday 22:00 to Tuesday 06:00, a Monday date gives 06:00 on the following
            // Tuesday.
            if (date.DayOfWeek != workingDay.DayOfEnd)
                return result.AddDays(1);

            return result;
        }

        /// <summary>
        /// Searches backwards from date one calendar day at a time for the first span, in list
        /// order, that has already finished. The loop stops only when a match is found.
        /// </summary>
        public static WeekDayWorkHours GetLastWorkingDayBeforeDate(this IEnumerable<WeekDayWorkHours> metricWorkingDays,
            DateTime date)
        {
            var currentCheckedDate = date;
            var workDays = metricWorkingDays.ToList();
            WeekDayWorkHours workDay;
            do
            {
                // Only the starting date passes its own time of day, which limits matches to spans
                // ended by then. Earlier days pass null, which the helpers treat as end of day, so
                // any span on that weekday counts.
                workDay = GetWorkingDayFirstOrDefault(workDays, currentCheckedDate, currentCheckedDate.Date == date.Date ? date.TimeOfDay : (TimeSpan?)null);
                if (workDay == null)
                {
                    currentCheckedDate = currentCheckedDate.Date.AddDays(-1);
                }
            } while (workDay == null);

            return workDay;
        }

        /// <summary>
        /// Mirror of GetEndWithDate: on the end weekday of a span that crosses midnight, the start
        /// moves one day back. For example, a Tuesday date gives Monday 22:00 for a Monday 22:00 to
        /// Tuesday 06:00 span.
        /// </summary>
        public static DateTime GetStartWithDate(this WeekDayWorkHours workingDay, DateTime date)
        {
            Require.IsTrue<ArgumentException>(new[] { workingDay.DayOfStart, workingDay.DayOfEnd }.Contains(date.Date.DayOfWeek),
                () => new ArgumentException("This date is not included in selected workingDay."));

            var result = new DateTime(date.Year, date.Month, date.Day, workingDay.Start.Hours, workingDay.Start.Minutes, workingDay.Start.Seconds);
            if (date.DayOfWeek != workingDay.DayOfStart)
                return result.AddDays(-1);

            return result;
        }

        /// <summary>
        /// Lazily yields the span's start and/or end boundary when it falls within date's weekday,
        /// from startAfterTime (or midnight) to 23:59:59. The comparison uses WorkingDayHour's
        /// operators, and each yielded boundary is paired with its concrete DateTime.
        /// </summary>
        public static IEnumerable<WorkingDayWithDate> GetValidStartStopInWorkDayCollection(this WeekDayWorkHours workingDay, DateTime date,
            TimeSpan? startAfterTime = null)
        {
            var startDay = new WorkingDayHour { Day = workingDay.DayOfStart, Time = workingDay.Start, Type = WorkingDayType.Start };
            var endDay = new WorkingDayHour { Day = workingDay.DayOfEnd, Time = workingDay.End, Type = WorkingDayType.End };

            var checkingDayStart = new WorkingDayHour { Day = date.Date.DayOfWeek, Time = startAfterTime ?? TimeSpan.FromHours(0) };
            var checkingDayEnd = new WorkingDayHour { Day = date.Date.DayOfWeek, Time = new TimeSpan(23, 59, 59) };

            // This early exit keeps GetStartWithDate and GetEndWithDate from throwing on a weekday
            // outside the span. Being inside an iterator, even this check runs only when the
            // result is enumerated.
            if (workingDay.DayOfStart != date.Date.DayOfWeek && workingDay.DayOfEnd != date.Date.DayOfWeek)
            {
                yield break;
            }

            if (startDay >= checkingDayStart && startDay <= checkingDayEnd)
            {
                yield return new WorkingDayWithDate() { WorkingDayHour = startDay, Date = workingDay.GetStartWithDate(date) };
            }
            if (endDay >= checkingDayStart && endDay <= checkingDayEnd)
            {
                yield return new WorkingDayWithDate() { WorkingDayHour = endDay, Date = workingDay.GetEndWithDate(date) };
            }
        }

        /// <summary>
        /// Returns the working time the span contributes on date's weekday, or null if that weekday
        /// is outside the span. A span crossing midnight is cut at midnight: the start day counts
        /// from Start to 24:00 and the end day from 00:00 to End. calcHoursToStart picks between
        /// time remaining after startHour and time elapsed before it.
        /// </summary>
        public static TimeSpan? GetWorkingHoursAmount(this WeekDayWorkHours workingDay, DateTime date,
            TimeSpan? startHour = null, bool calcHoursToStart = false)
        {
            if (!new[] { workingDay.DayOfStart, workingDay.DayOfEnd }.Contains(date.DayOfWeek))
                return null;
            if (workingDay.DayOfStart == workingDay.DayOfEnd)
            {
                if (!calcHoursToStart)
                    return GetAmountFromRangeWithStartHour(workingDay.Start, workingDay.End, startHour);
                return GetAmountFromRangeToStartHour(workingDay.Start, workingDay.End, startHour);
            }
            if (workingDay.DayOfStart == date.DayOfWeek)
            {
                if (!calcHoursToStart)
                    return GetAmountFromRangeWithStartHour(workingDay.Start, TimeSpan.FromHours(24), startHour);
                return GetAmountFromRangeToStartHour(workingDay.Start, TimeSpan.FromHours(24), startHour);
            }
            if (workingDay.DayOfEnd == date.DayOfWeek)
            {
                if (!calcHoursToStart)
                    return GetAmountFromRangeWithStartHour(TimeSpan.FromHours(0), workingDay.End, startHour);
                return GetAmountFromRangeToStartHour(TimeSpan.FromHours(0), workingDay.End, startHour);
            }

            return null;
        }

        /// <summary>
        /// True when date's weekday and time fall inside the span, with both Start and End
        /// inclusive, as ordered by WorkingDayHour's comparison operators.
        /// </summary>
        public static bool IsValidDateTimeBetweenWorkDay(this WeekDayWorkHours workingDay, DateTime date)
        {
            var start = new WorkingDayHour { Day = workingDay.DayOfStart, Time = workingDay.Start };
            var end = new WorkingDayHour { Day = workingDay.DayOfEnd, Time = workingDay.End };
            var time = new WorkingDayHour { Day = date.DayOfWeek, Time = date.TimeOfDay };
            return start <= time && end >= time;
        }

        /// <summary>
        /// Time remaining in the range from startHour on. For the range 09:00 to 17:00, a startHour
        /// of 13:00 gives 4h, 08:00 or null gives the full 8h, and 18:00 gives null.
        /// </summary>
        private static TimeSpan? GetAmountFromRangeWithStartHour(TimeSpan start, TimeSpan end, TimeSpan? startHour)
        {
            if (startHour != null && startHour.Value > end)
            {
                return null;
            }
            if (startHour == null || startHour < start || startHour > end)
            {
                return end - start;
            }
            return end - startHour.Value;
        }

        /// <summary>
        /// Time elapsed in the range before startHour. For the range 09:00 to 17:00, a startHour of
        /// 13:00 gives 4h, 18:00 or null gives the full 8h, and 08:00 gives null.
        /// </summary>
        private static TimeSpan? GetAmountFromRangeToStartHour(TimeSpan start, TimeSpan end, TimeSpan? startHour)
        {
            if (startHour != null && startHour.Value < start)
            {
                return null;
            }
            if (startHour == null || startHour < start || startHour > end)
            {
                return end - start;
            }
            return startHour.Value - start;
        }

        /// <summary>
        /// Returns the first span in enumeration order that any of the three tests accepts, so the
        /// list order decides ties. Returns null if none matches.
        /// </summary>
        private static WeekDayWorkHours GetWorkingDayFirstOrDefault(IEnumerable<WeekDayWorkHours> workingDays, DateTime date, 
            TimeSpan? searchBeforeTime = null)
        {
            foreach (var workDay in workingDays)
            {
                WeekDayWorkHours weekDayWorkHours;
                if (TryGetWorkDayInSameDay(workDay, date, searchBeforeTime, out weekDayWorkHours))
                {
                    return weekDayWorkHours;
                }
                if (TryGetWorkDayInDoubleDayFromStart(workDay, date, searchBeforeTime, out weekDayWorkHours))
                {
                    return weekDayWorkHours;
                }
                if (TryGetWorkDayInDoubleDayFromEnd(workDay, date, searchBeforeTime, out weekDayWorkHours))
                {
                    return weekDayWorkHours;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches a span ending on that weekday at or before the time. The 0 &lt;= time test
        /// always holds, so only the weekday and End decide.
        /// </summary>
        private static bool TryGetWorkDayInDoubleDayFromEnd(WeekDayWorkHours workDay, DateTime date, TimeSpan? searchBeforeTime, 
            out WeekDayWorkHours weekDayWorkHours)
        {
            var day = date.DayOfWeek;
            var time = searchBeforeTime == null ? TimeSpan.FromHours(24) : date.TimeOfDay;
            if (workDay.DayOfEnd == day && TimeSpan.FromHours(0) <= time && workDay.End <= time)
            {
                weekDayWorkHours = workDay;
                return true;
            }

            weekDayWorkHours = null;
            return false;
        }

        /// <summary>
        /// Only the null-ness of searchBeforeTime matters here. TimeOfDay is always under 24h, so
        /// the 24h &lt;= time test holds only when searchBeforeTime is null, meaning a span is
        /// matched by its start day only on days before the search date.
        /// </summary>
        private static bool TryGetWorkDayInDoubleDayFromStart(WeekDayWorkHours workDay, DateTime date, TimeSpan? searchBeforeTime, 
            out WeekDayWorkHours weekDayWorkHours)
        {
            var day = date.DayOfWeek;
            var time = searchBeforeTime == null ? TimeSpan.FromHours(24) : date.TimeOfDay;
            if (workDay.DayOfStart == day && workDay.Start <= time && TimeSpan.FromHours(24) <= time)
            {
                weekDayWorkHours = workDay;
                return true;
            }

            weekDayWorkHours = null;
            return false;
        }

        /// <summary>
        /// As in the sibling helpers, the compared time is date.TimeOfDay, or 24h when
        /// searchBeforeTime is null; the value of searchBeforeTime itself is not read.
        /// </summary>
        private static bool TryGetWorkDayInSameDay(WeekDayWorkHours workDay, DateTime date, TimeSpan? searchBeforeTime, out WeekDayWorkHours weekDayWorkHours)
        {
            var day = date.DayOfWeek;
            var time = searchBeforeTime == null ? TimeSpan.FromHours(24) : date.TimeOfDay;
            // Matches a span starting and ending on that day whose end is at or before the time,
            // i.e. already finished.
            if (workDay.DayOfStart == day && workDay.DayOfEnd == day && workDay.Start <= time && workDay.End <= time)
            {
                weekDayWorkHours = workDay;
                return true;
            }

            weekDayWorkHours = null;
            return false;
        }
    }
}
