/*
 * Checks that DateRangeProvider splits a local period into day and month starts in the
 * Europe/Warsaw zone and returns each start as UTC.
 */
using System;
using System.Linq;
using Tallarel.nVision.Web.DateAndTime;
using Xunit;

namespace Tallarel.nVision.Web.Tests.DomainCore
{
    /// <summary>
    /// The report periods: local days and months of the report's time zone, as UTC starts.
    /// </summary>
    public class DateRangeProviderTests
    {
        private static readonly TimeZoneInfo Warsaw = TimeZoneInfo.FindSystemTimeZoneById("Europe/Warsaw");
        private readonly DateRangeProvider _provider = new DateRangeProvider(new DateTimeZones());

        [Fact]
        public void DaysFollowTheLocalMidnightAcrossTheClockChange()
        {
            // Local midnight is 23:00 UTC before the spring clock change and 22:00 UTC after it,
            // so the third day starts an hour earlier in UTC; both end days of the range are
            // included.
            var days = _provider.GetDaysDateRange(new DateTime(2024, 3, 30), new DateTime(2024, 4, 1), Warsaw).ToArray();

            Assert.Equal(new[]
            {
                new DateTime(2024, 3, 29, 23, 0, 0),
                new DateTime(2024, 3, 30, 23, 0, 0),
                new DateTime(2024, 3, 31, 22, 0, 0)
            }, days);
        }

        [Fact]
        public void MonthsCountBothEnds()
        {
            // A range from mid-month to early in the month three months later spans four months,
            // with both partial ends counted; each entry is local midnight on the start's day of
            // month, so the last one is that day in the final month.
            var months = _provider.GetMonthsDateRange(new DateTime(2023, 11, 15), new DateTime(2024, 2, 3), Warsaw).ToArray();

            Assert.Equal(4, months.Length);
            Assert.Equal(new DateTime(2024, 2, 14, 23, 0, 0), months.Last());
        }
    }
}
