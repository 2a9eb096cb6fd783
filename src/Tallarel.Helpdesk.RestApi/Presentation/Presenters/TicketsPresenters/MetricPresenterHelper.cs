/*
 * Rounds metric overrun values to whole seconds before they are shown. Dates keep their calendar
 * day, and durations are turned into whole minutes.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters
{
    [ExcludeFromCodeCoverage]
    public static class MetricPresenterHelper
    {
        public static DateTime? RoundMetricOverRunDate(DateTime? metricOverRunDate)
        {
            if (metricOverRunDate == null)
            {
                return null;
            }

            var datePart = metricOverRunDate.Value.Date;
            // Rounds the time of day to the nearest second, for example 10:15:29.6 becomes
            // 10:15:30.
            var timePart = TimeSpan.FromSeconds(Math.Round(metricOverRunDate.Value.TimeOfDay.TotalSeconds));
            return datePart.Add(timePart);
        }

        public static int RoundMetricOverRunTime(TimeSpan metricOverRunTime)
        {
            // Rounds to whole seconds, then the int cast truncates the minutes: 90.6 s rounds to
            // 91 s, which is 1.516 minutes, which becomes 1.
            return (int)TimeSpan.FromSeconds(Math.Round(metricOverRunTime.TotalSeconds)).TotalMinutes;
        }
    }
}
