/*
 * Converts a CreationDate choice into a TimeSlice by delegating to the matching TimeSliceFactory
 * method. The time zone is passed to every case. The culture is passed only for the present-week
 * case, and the other cases ignore it.
 */
using System;
using System.Globalization;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public static class TimeSliceExtensions
    {
        public static TimeSlice ToTimeSlice(this CreationDate creationDate, TimeZoneInfo tz, CultureInfo ci)
        {
            // Any value not listed below, including an undefined cast integer, throws
            // ArgumentOutOfRangeException naming creationDate.
            switch (creationDate)
            {
                case CreationDate.Today:
                    return TimeSliceFactory.TodayUtc(tz);
                case CreationDate.Yesterday:
                    return TimeSliceFactory.YesterdayUtc(tz);
                case CreationDate.PresentWeek:
                    return TimeSliceFactory.CurrentWeekUtc(tz, ci);
                case CreationDate.PresentMonth:
                    return TimeSliceFactory.CurrentMonthUtc(tz);
                case CreationDate.PresentYear:
                    return TimeSliceFactory.CurrentYearUtc(tz);
                default:
                    throw new ArgumentOutOfRangeException(nameof(creationDate));
            }
        }
    }
}
