/*
 * Retries a report that needs attention, either by generating it again or by delivering it again.
 * It starts with the same lookup and space-access check as the other report commands. Generation
 * takes precedence: the report is cloned, the clone is added through the repository, and a
 * RunReportAsyncCommand is scheduled for the clone's Id. Otherwise the Delivery flag resets the
 * existing report's delivery state and schedules a DeliverReportAsyncCommand for it. If neither
 * flag is set, the handler returns without changing anything.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Domain.Common;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.DeliverReport;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.RunReport;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Repositories;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.RetryReport;

public sealed class RetryReportCommandHandler(
    IReportRepository reportRepository,
    IUserPermissionService userPermissionService,
    ICommandScheduler commandScheduler,
    CallContext callContext)
    : ICommandHandler<RetryReportCommand>
{
    public async Task Handle(RetryReportCommand request, CancellationToken cancellationToken)
    {
        var report = await reportRepository.GetByIdAsync(request.Id, includes:
            [
                new IncludeSingle<Report, ReportTemplate>(x => x.Template)
                    .ThenInclude(x => x.Folder)
                    .ThenInclude(x => x.Space),
            ], cancellationToken: cancellationToken);

        // An inaccessible report gets the same not-found error as a missing one.
        if (report is null || !await userPermissionService.CurrentUserHasSpaceAccess(report.Template.Folder.Space, cancellationToken))
        {
            throw new NotFoundException(request.Id, ErrorCode.ReportNotFound, $"Report with ID {request.Id} not found.");
        }

        // NeedsAttention is checked first and then the branch's own error flag, so a report must
        // pass both checks to be retried.
        if (!report.NeedsAttention)
        {
            throw new ApplicationRuleException(ErrorCode.ReportCannotBeRetried, "Can only retry reports that have errors.");
        }

        if (request.Generation)
        {
            if (!report.HasGenerationErrors)
            {
                throw new ApplicationRuleException(ErrorCode.ReportCannotBeRetried, "Can only retry reports that have errors.");
            }

            // The clone records the current UTC time and the requesting user's id.
            var clone = report.CloneForRetry(DateTime.UtcNow, callContext.GetUserId());

            await reportRepository.AddAsync(clone, cancellationToken);

            await commandScheduler.ScheduleAsync(new RunReportAsyncCommand
            {
                ReportId = clone.Id,
            });
        }
        else if (request.Delivery)
        {
            if (!report.HasDeliveryErrors)
            {
                throw new ApplicationRuleException(ErrorCode.ReportCannotBeRetried, "Can only retry reports that have errors.");
            }

            // Delivery is retried on the same report, so the reset is applied to it directly and
            // the scheduled command carries its original Id.
            report.ResetDeliveryForRetry();

            await commandScheduler.ScheduleAsync(new DeliverReportAsyncCommand
            {
                ReportId = report.Id,
            });
        }
    }
}
