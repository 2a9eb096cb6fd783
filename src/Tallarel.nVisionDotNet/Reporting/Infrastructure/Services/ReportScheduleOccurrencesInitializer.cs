/*
 * Reschedules report schedule occurrences that are still pending, which the log text attributes to
 * a previous run of the process. It opens a scope with the system call context and asks
 * IReportOccurrenceScheduler for the pending occurrence ids. It then schedules each id in turn,
 * one at a time, through that same scheduler instance.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Jobs;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.Services;

public sealed class ReportScheduleOccurrencesInitializer : IBackgroundModuleInitializer
{
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<ReportScheduleOccurrencesInitializer> _logger;

    public ReportScheduleOccurrencesInitializer(
        IServiceScopeFactory scopeFactory,
        ILogger<ReportScheduleOccurrencesInitializer> logger)
    {
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    public async Task InitializeAsync(CancellationToken cancellationToken)
    {
        await using AsyncServiceScope scope = _scopeFactory.CreateAsyncScopeWithCallContext(SystemCallContext.Instance);
        IReportOccurrenceScheduler scheduler = scope.ServiceProvider.GetRequiredService<IReportOccurrenceScheduler>();

        List<Guid> pendingOccurrenceIds = await scheduler.GetPendingOccurrenceIdsAsync(cancellationToken);

        // An empty list returns early, so a start with nothing pending writes no log entry.
        if (pendingOccurrenceIds.Count == 0)
        {
            return;
        }

        _logger.LogInformation(
            "Scheduling {Count} report schedule occurrence(s) from a previous life",
            pendingOccurrenceIds.Count);

        foreach (Guid occurrenceId in pendingOccurrenceIds)
        {
            // Each id has its own try/catch, so a failure is logged with that id and the loop
            // continues. With ids A, B and C where B throws, A and C are still scheduled. A
            // cancellation that surfaces as an exception here is also caught and logged, and the
            // loop goes on to the next id.
            try
            {
                await scheduler.ScheduleAsync(occurrenceId, cancellationToken);
            }
            catch (Exception exception)
            {
                _logger.LogError(
                    exception,
                    "Failed to schedule occurrence {OccurrenceId}",
                    occurrenceId);
            }
        }
    }
}
