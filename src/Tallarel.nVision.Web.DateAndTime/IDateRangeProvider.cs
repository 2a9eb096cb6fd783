using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.nVision.Web.DateAndTime
{
    /// <summary>
    /// Splits a report's local date range into periods and returns the UTC start of each, both
    /// ends inclusive.
    /// </summary>
    public interface IDateRangeProvider
    {
        IEnumerable<DateTime> GetDaysDateRange(DateTime startDate, DateTime endDate, TimeZoneInfo timeZone);

        IEnumerable<DateTime> GetWeeksDateRange(DateTime startDate, DateTime endDate, TimeZoneInfo timeZone);

        IEnumerable<DateTime> GetMonthsDateRange(DateTime startDate, DateTime endDate, TimeZoneInfo timeZone);
    }

    public class DateRangeProvider : IDateRangeProvider
    {
        private readonly DateTimeZones _dateTimeZones;

        public DateRangeProvider(DateTimeZones dateTimeZones)
        {
            _dateTimeZones = dateTimeZones;
        }

        /// <summary>
        /// One start per local day: 1st to 3rd gives three days; a part day is dropped.
        /// </summary>
        public IEnumerable<DateTime> GetDaysDateRange(DateTime startDate, DateTime endDate, TimeZoneInfo timeZone)
        {
            return Enumerable.Range(0, (int)endDate.Subtract(startDate).TotalDays + 1)
                .Select(offset => _dateTimeZones.ConvertToUTC(startDate.AddDays(offset), timeZone));
        }

        /// <summary>
        /// Weeks start on the start date's weekday: a 20 day span gives three weeks.
        /// </summary>
        public IEnumerable<DateTime> GetWeeksDateRange(DateTime startDate, DateTime endDate, TimeZoneInfo timeZone)
        {
            return Enumerable.Range(0, (int)Math.Floor(endDate.Subtract(startDate).TotalDays / 7.0) + 1)
                .Select(offset => _dateTimeZones.ConvertToUTC(startDate.AddDays(offset * 7), timeZone));
        }

        /// <summary>
        /// Calendar months counted inclusively: November to February gives four months.
        /// </summary>
        public IEnumerable<DateTime> GetMonthsDateRange(DateTime startDate, DateTime endDate, TimeZoneInfo timeZone)
        {
            return Enumerable.Range(0, (endDate.Year - startDate.Year) * 12 + endDate.Month - startDate.Month + 1)
                .Select(offset => _dateTimeZones.ConvertToUTC(startDate.AddMonths(offset), timeZone));
        }
    }
}
