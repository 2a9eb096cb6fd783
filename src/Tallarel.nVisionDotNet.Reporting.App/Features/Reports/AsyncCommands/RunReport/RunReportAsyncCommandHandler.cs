/*
 * Turns a pending report into a generated file. The handler loads the report with its template and
 * version, and saves the Running state before rendering. It renders the stored layout with the
 * report's saved parameters, then marks generation completed or failed. After that it queues a
 * delivery command. Failures caused by size or memory limits, found anywhere in nested exceptions,
 * get dedicated messages.
 */
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.IO;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.DeliverReport;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Repositories;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.RunReport;

public sealed class RunReportAsyncCommandHandler(
    IReportRepository reportRepository,
    ILayoutService layoutService,
    ICommandScheduler commandScheduler,
    [FromKeyedServices("Reporting")] IUnitOfWork unitOfWork,
    IHostApplicationLifetime applicationLifetime,
    ILogger<RunReportAsyncCommandHandler> logger) : ICommandHandler<RunReportAsyncCommand>
{
    public async Task Handle(RunReportAsyncCommand request, CancellationToken cancellationToken)
    {
        var report = await reportRepository.GetByIdAsync(request.ReportId,
            [new IncludeSingle<Report, ReportTemplate>(x => x.Template), new IncludeSingle<Report, ReportTemplateVersion>(x => x.TemplateVersion!),
                new IncludeSingle<Report, ReportSchedule>(x => x.Schedule!)], cancellationToken);
        if (report is null)
        {
            logger.LogError("Report {ReportId} was not found.", request.ReportId);
            return;
        }

        // No template version means there is no layout to render. A report that is already
        // Running, Succeeded or Failed, for example from a repeated command, is also rejected.
        if (report.TemplateVersion is null || report.GenerationStatus != ReportStatus.Pending)
        {
            logger.LogError("Report {ReportId} is not pending generation (GenerationStatus={GenerationStatus}).", report.Id, report.GenerationStatus);
            return;
        }

        try
        {
            // Running is saved before the layout is rendered, so a long generation shows as
            // running.
            report.StartGeneration(DateTime.UtcNow);
            await unitOfWork.SaveChangesAsync(cancellationToken);

            // Stored parameter JSON is turned into snapshots for the layout, and null JSON becomes
            // an empty list.
            var data = await layoutService.GenerateReportAsync(report.TemplateVersion.LayoutData,
                report.FileFormat,
                report.ParametersJson?.DeserializeParameterSnapshots(logger) ?? [],
                cancellationToken);

            // The file name is the template name, an underscore, the schedule time as
            // year-month-day_hour-minute, and the extension for the chosen file format.
            report.CompleteGeneration(data, $"{report.Template.Name}_{report.ScheduleTime:yyyy-MM-dd_HH-mm}.{report.FileFormat.ToFileExtension()}", DateTime.UtcNow);
        }
        catch (Exception exception)
        {
            // Only the known limit exceptions give a specific stored message; every other cause
            // gets the generic text, and details go only to the log.
            var message =
                GetLimitErrorMessage(exception) ??
                "Report generation failed. Check service logs for details.";
            logger.LogError(exception, "Failed to run report {ReportId}.", request.ReportId);
            report.FailGeneration(DateTime.UtcNow, message);
        }

        // Delivery is scheduled whether generation succeeded or failed. The delivery handler skips
        // reports that are not Completed.
        try
        {
            // If scheduling the delivery fails, the error is logged and swallowed, so the
            // generation result already set on the report stays as it is.
            await commandScheduler.ScheduleAsync(new DeliverReportAsyncCommand
            {
                ReportId = report.Id
            });
        }
        catch (Exception exception)
        {
            logger.LogError(exception, "Failed to run report {ReportId}.", request.ReportId);
        }
    }
    private static string? GetLimitErrorMessage(Exception exception)
    {
        // Flatten is lazy, so it is materialized once because it is scanned twice.
        var exceptions = Flatten(exception).ToList();

        // Size is checked before memory, so the size message wins when both exceptions are
        // present.
        if (exceptions.Any(x => x is StreamSizeLimitExceededException))
        {
            return ReportGenerationErrorMessages.SizeLimitExceeded;
        }

        if (exceptions.Any(x => x is OutOfMemoryException))
        {
            return ReportGenerationErrorMessages.MemoryLimitExceeded;
        }

        return null;
    }

    /// <summary>
    /// Walks the InnerException chain and recurses into each AggregateException branch, so a limit
    /// exception nested at any depth is found.
    /// </summary>
    private static IEnumerable<Exception> Flatten(Exception exception)
    {
        // Each step yields the current exception before following its InnerException.
        for (Exception? current = exception; current is not null; current = current.InnerException)
        {
            yield return current;

            // An aggregate's InnerException is also its first inner exception, so that branch can
            // be yielded twice; the Any checks above are not affected by duplicates.
            if (current is AggregateException aggregate)
            {
                foreach (var inner in aggregate.InnerExceptions.SelectMany(Flatten))
                {
                    yield return inner;
                }
            }
        }
    }
}
