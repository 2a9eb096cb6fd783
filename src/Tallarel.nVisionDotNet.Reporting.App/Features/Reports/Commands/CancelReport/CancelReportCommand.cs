/*
 * Cancels one report for the current user. It loads the report with its template, folder and
 * space. A report that is missing, or sits in a space the user cannot access, is reported as not
 * found. Only reports in the Planned, Pending or Running state can be cancelled, and the calling
 * user's ID is recorded on the cancellation. Cancelling a planned occurrence that belongs to a
 * schedule also queues an async command that syncs that schedule's occurrence.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Repositories;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.AsyncCommands.SyncReportScheduleOccurrence;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.CancelReport;

public record CancelReportCommand(Guid Id) : ICommand;

public sealed class CancelReportCommandHandler(
    IReportRepository reportRepository,
    IUserPermissionService userPermissionService,
    CallContext callContext,
    ICommandScheduler commandScheduler)
    : ICommandHandler<CancelReportCommand>
{
    public async Task Handle(CancelReportCommand request, CancellationToken cancellationToken)
    {
        var report = await reportRepository.GetByIdAsync(request.Id,
            [new IncludeSingle<Report, ReportTemplate>(x => x.Template).ThenInclude(x => x.Folder).ThenInclude(x => x.Space)],
            cancellationToken);

        // Missing access gives the same not-found error as a missing report, so the caller cannot
        // tell the two apart.
        if (report == null
            || !await userPermissionService.CurrentUserHasSpaceAccess(report.Template.Folder.Space, cancellationToken))
        {
            throw new NotFoundException(request.Id, ErrorCode.ReportNotFound,
                $"Report with ID {request.Id} not found.");
        }

        if (report.GenerationStatus is not (ReportStatus.Planned or ReportStatus.Pending or ReportStatus.Running))
        {
            throw new ApplicationRuleException(ErrorCode.ReportCannotBeCancelled,
                "Can only cancel reports that are in Planned, Pending, or Running state.");
        }

        // The status is read before Cancel, so the check below uses the state the report was
        // cancelled from.
        var wasPlanned = report.GenerationStatus == ReportStatus.Planned;
        report.Cancel(callContext.GetUserId(), DateTime.UtcNow);

        // Pending or Running reports, and reports with no schedule, queue nothing.
        if (wasPlanned && report.ScheduleId is { } scheduleId)
        {
            await commandScheduler.ScheduleAsync(new SyncReportScheduleOccurrenceAsyncCommand
            {
                ReportScheduleId = scheduleId
            });
        }
    }
}
