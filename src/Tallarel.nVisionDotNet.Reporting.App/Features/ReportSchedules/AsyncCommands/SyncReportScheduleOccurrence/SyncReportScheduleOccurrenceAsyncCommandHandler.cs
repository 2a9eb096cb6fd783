/*
 * Keeps a report schedule's planned report in step with the schedule. It loads the schedule and
 * its planned report. It then deletes the planned report if the schedule is soft-deleted, or
 * leaves it alone once its time has passed. Otherwise it works out the next occurrence and
 * creates, reschedules or deletes the planned report. Unless it returned early, it then queues a
 * command that wakes the job runner.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Scheduling.App;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.AsyncCommands.SyncReportScheduleOccurrence;

public sealed class SyncReportScheduleOccurrenceAsyncCommandHandler(
    INVisionDbContext dbContext,
    ICommandScheduler commandScheduler,
    TimeProvider timeProvider)
    : ICommandHandler<SyncReportScheduleOccurrenceAsyncCommand>
{
    public async Task Handle(SyncReportScheduleOccurrenceAsyncCommand request, CancellationToken cancellationToken)
    {
        // Query filters are bypassed so that a soft-deleted schedule is still found and its
        // planned report can be removed below.
        var schedule = await dbContext.ReportSchedules
          .IgnoreQueryFilters()
          .Include(x => x.Template)
          .FirstOrDefaultAsync(x => x.Id == request.ReportScheduleId, cancellationToken);

        if (schedule is null)
        {
            return;
        }

        // Only the first planned report of this schedule is considered.
        var existingReport = await dbContext.Reports
          .IgnoreQueryFilters()
          .FirstOrDefaultAsync(x => x.ScheduleId == schedule.Id && x.GenerationStatus == ReportStatus.Planned, cancellationToken);

        if (schedule.SoftDeleted)
        {
            if (existingReport is not null)
            {
                await dbContext.Reports.DeletePlannedAsync(existingReport.Id, cancellationToken);
            }

            return;
        }

        DateTime now = timeProvider.GetUtcNow().UtcDateTime;

        // A planned report that is already due is neither moved nor removed.
        if (existingReport is not null && existingReport.ScheduleTime <= now)
        {
            return;
        }

        // Latest schedule time of a non-deleted, scheduled report that has left the planned state,
        // or null if there is none.
        DateTime? previousTime = await dbContext.Reports
          .IgnoreQueryFilters()
          .Where(x => x.ScheduleId == schedule.Id
            && !x.SoftDeleted
            && x.Trigger == ReportTrigger.Scheduled
            && x.GenerationStatus != ReportStatus.Planned)
          .MaxAsync(x => (DateTime?)x.ScheduleTime, cancellationToken);

        // Example: with now at 10:00 and a past run at 12:00, the reference is 12:00, so the next
        // occurrence comes after that run.
        DateTime referenceTime = previousTime is null || previousTime.Value <= now
            ? now
            : previousTime.Value;

        DateTime? nextTime = schedule.GetNextScheduleTime(referenceTime);

        if (existingReport is null && nextTime is DateTime scheduleTime)
        {
            dbContext.Reports.Add(Report.CreateScheduled(schedule.Template, schedule, scheduleTime, now));
        }
        else if (existingReport is not null && nextTime is DateTime rescheduledTime)
        {
            existingReport.Reschedule(schedule, rescheduledTime);
        }
        else if (existingReport is not null)
        {
            await dbContext.Reports.DeletePlannedAsync(existingReport.Id, cancellationToken);
        }

        // This runs even when nothing above changed; no send time, module or partition key is
        // given.
        await commandScheduler.ScheduleAsync(
          new WakeJobRunnerCommand(),
          scheduledSendTime: null,
          recipientModule: null,
          partitionKey: null);
    }
}
