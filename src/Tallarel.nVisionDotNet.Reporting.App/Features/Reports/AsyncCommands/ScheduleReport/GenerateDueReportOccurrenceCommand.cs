/*
 * Processes the due occurrence of one report schedule. It picks the earliest planned report of
 * that schedule whose time has passed and keeps the schedule going by adding the next planned
 * occurrence when none exists yet. It then checks the schedule against its template and stores the
 * latest template version and the resolved parameters on the report. Last, it queues a run command
 * for that report. A missing or soft-deleted schedule instead deletes the due report and stops
 * there.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.RunReport;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Repositories;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.ScheduleReport;

public sealed class GenerateDueReportOccurrenceCommand : ICommand
{
    public required Guid ReportScheduleId { get; init; }
}

public sealed class GenerateDueReportOccurrenceCommandHandler(
    INVisionDbContext dbContext,
    ICommandScheduler commandScheduler,
    TimeProvider timeProvider,
    ILogger<GenerateDueReportOccurrenceCommandHandler> logger) : ICommandHandler<GenerateDueReportOccurrenceCommand>
{
    public async Task Handle(GenerateDueReportOccurrenceCommand request, CancellationToken cancellationToken)
    {
        // Read once so that the due cutoff and every timestamp written below share the same
        // instant.
        var now = timeProvider.GetUtcNow().UtcDateTime;

        // Several planned reports can match, so all due ones are loaded and the earliest is chosen
        // in memory.
        var planned = await dbContext.Reports
            .Where(x => x.ScheduleId == request.ReportScheduleId
                        && x.GenerationStatus == ReportStatus.Planned
                        && x.ScheduleTime <= now)
            .ToListAsync(cancellationToken);

        // Only one occurrence is handled per command: with reports planned for 08:00 and 09:00 and
        // now at 09:30, the 08:00 report is processed and the 09:00 one stays planned. An empty
        // list gives null and the handler does nothing.
        var report = planned.MinBy(x => x.ScheduleTime);
        if (report == null)
        {
            return;
        }

        var schedule = await dbContext.ReportSchedules
            .Include(x => x.Template)
            .FirstOrDefaultAsync(x => x.Id == request.ReportScheduleId, cancellationToken);

        // No next occurrence is created on this path, so the schedule's chain of planned reports
        // ends here.
        if (schedule == null || schedule.SoftDeleted)
        {
            await dbContext.Reports.DeletePlannedAsync(report.Id, cancellationToken);
            return;
        }

        // This runs before validation, so the next occurrence is still added when the current one
        // is then failed or cancelled.
        await CreateNextPlannedOccurrenceAsync(schedule, report.ScheduleTime, now, cancellationToken);

        if (!await TryPrepareForGenerationAsync(report, schedule, now, cancellationToken))
        {
            return;
        }

        // Reached only after the report has been marked pending.
        await commandScheduler.ScheduleAsync(new RunReportAsyncCommand { ReportId = report.Id });
    }

    private async Task CreateNextPlannedOccurrenceAsync(ReportSchedule schedule, DateTime occurrenceScheduleTime,
        DateTime now, CancellationToken cancellationToken)
    {
        // IgnoreQueryFilters makes planned reports hidden by global filters count too. Only
        // reports strictly later than the occurrence being processed stop a new one from being
        // added.
        var nextOccurrenceExists = await dbContext.Reports
            .IgnoreQueryFilters()
            .AnyAsync(x => x.ScheduleId == schedule.Id &&
                           x.GenerationStatus == ReportStatus.Planned &&
                           x.ScheduleTime > occurrenceScheduleTime, cancellationToken);

        // A null next time means no occurrence is added. The property pattern binds
        // nextScheduleTime only when a value is returned.
        if (!nextOccurrenceExists &&
            ReportScheduleOccurrences.GetNextScheduleTime(schedule, occurrenceScheduleTime) is { } nextScheduleTime)
        {
            dbContext.Reports.Add(Report.CreateScheduled(schedule.Template, schedule, nextScheduleTime, now));
        }
    }

    private async Task<bool> TryPrepareForGenerationAsync(Report report, ReportSchedule schedule, DateTime now,
        CancellationToken cancellationToken)
    {
        // Parameters saved on the schedule must match the template's current schema version.
        // Otherwise the report is failed rather than run with them.
        if (schedule.ParametersSchemaVersion != schedule.Template.ParametersSchemaVersion)
        {
            logger.LogWarning("Report schedule {ScheduleId} has parameter schema version {ScheduleSchemaVersion} but template {TemplateId} has parameter schema version {TemplateSchemaVersion}; marking the report as failed.",
                schedule.Id, schedule.ParametersSchemaVersion, schedule.Template.Id, schedule.Template.ParametersSchemaVersion);

            report.FailGeneration(now, ReportGenerationErrorMessages.ParameterSchemaVersionMismatch);
            return false;
        }

        // The highest Number is the template's latest version, which becomes the version the
        // report will use.
        var version = await dbContext.ReportTemplateVersions
            .Where(x => x.ReportTemplateId == schedule.TemplateId)
            .OrderByDescending(x => x.Number)
            .FirstOrDefaultAsync(cancellationToken);

        if (version == null)
        {
            logger.LogWarning("No template version found for schedule {ScheduleId}; canceling the report.", schedule.Id);
            // The report is cancelled rather than failed, and no user ID is passed.
            report.Cancel(null, now);
            return false;
        }

        ReportParameterSnapshot[] snapshots;
        try
        {
            // Snapshots are resolved against the occurrence's own scheduled time, not against now.
            var occurrenceTime = report.ScheduleTime.ToUtc();
            snapshots = [.. schedule.ParametersJson.DeserializeParameter(logger, true).Select(x => x.ToSnapshot(occurrenceTime))];
        }
        catch (Exception ex) when (ex is System.Text.Json.JsonException or ArgumentException or NotSupportedException or FormatException)
        {
            logger.LogError(ex, "Report schedule {ScheduleId} has parameters that cannot be resolved; marking the report as failed.", schedule.Id);
            report.FailGeneration(now, ReportGenerationErrorMessages.InvalidParameters);
            return false;
        }

        // The resolved snapshots are serialized and stored with the chosen version, so the report
        // carries fixed inputs into its run.
        var parametersJson = snapshots.SerializeParameterSnapshots();
        report.MarkAsPending(version, parametersJson);
        return true;
    }
}
