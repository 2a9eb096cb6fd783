/*
 * Adds an extension that computes a schedule's next run in UTC from its cron expression, never
 * earlier than its start date, and returns null when the cron cannot be parsed.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Scheduling.App;
using ScheduleEntity = Tallarel.nVisionDotNet.Domain.ReportSchedules.ReportSchedule;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules;

internal static class ReportScheduleOccurrences
{
    public static DateTime? GetNextScheduleTime(this ScheduleEntity schedule, DateTime after)
    {
        if (!CronSchedule.TryParse(schedule.Cron, out var cron))
        {
            return null;
        }

        var startDateUtc = schedule.StartDate.ToUtc();
        var afterUtc = after.ToUtc();
        if (afterUtc < startDateUtc)
        {
            // Moving the search to one tick before StartDate lets an occurrence falling exactly on
            // StartDate qualify.
            afterUtc = startDateUtc.AddTicks(-1);
        }

        return cron.GetNextOccurrence(afterUtc)?.UtcDateTime;
    }
}
