/*
 * Finds planned report occurrences whose time has come and has each one generated by sending a
 * command for its schedule. GetPendingOccurrenceIdsAsync returns only the ids, oldest first, and
 * ScheduleAsync takes one such id at a time.
 */
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.ScheduleReport;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Jobs;

/// <summary>
/// Schedule occurrences (planned reports) that are already due, and the generation of one of them.
/// </summary>
public interface IReportOccurrenceScheduler
{
    Task<List<Guid>> GetPendingOccurrenceIdsAsync(CancellationToken cancellationToken);

    Task ScheduleAsync(Guid occurrenceId, CancellationToken cancellationToken);
}

public sealed class ReportOccurrenceScheduler(INVisionDbContext dbContext, IMediator mediator, TimeProvider timeProvider) : IReportOccurrenceScheduler
{
    public Task<List<Guid>> GetPendingOccurrenceIdsAsync(CancellationToken cancellationToken)
    {
        // Taken as a UTC DateTime so it can be compared with ScheduleTime in the query; an
        // occurrence due exactly now is included by the <=.
        var now = timeProvider.GetUtcNow().UtcDateTime;
        return dbContext.Reports
            .Where(x => x.GenerationStatus == ReportStatus.Planned && x.ScheduleId != null && x.ScheduleTime <= now)
            .OrderBy(x => x.ScheduleTime)
            .Select(x => x.Id)
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Generates the due occurrence through its schedule, as the report-occurrences job does.
    /// </summary>
    public async Task ScheduleAsync(Guid occurrenceId, CancellationToken cancellationToken)
    {
        // Yields null both when no report has this id and when the report has no schedule; in
        // either case nothing is sent.
        var scheduleId = await dbContext.Reports.Where(x => x.Id == occurrenceId).Select(x => x.ScheduleId).FirstOrDefaultAsync(cancellationToken);
        // The command carries only the schedule id, so which occurrence gets generated is up to
        // its handler.
        if (scheduleId is { } id)
            await mediator.Send(new GenerateDueReportOccurrenceCommand { ReportScheduleId = id }, cancellationToken);
    }
}
