/*
 * Marks a report's errors as ignored. It first confirms that the report exists, that the current
 * user can reach its template's space, and that the report actually has errors.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Domain.Common;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Repositories;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.IgnoreReport;

public sealed class IgnoreReportCommandHandler(
    IReportRepository reportRepository,
    IUserPermissionService userPermissionService)
    : ICommandHandler<IgnoreReportCommand>
{
    public async Task Handle(IgnoreReportCommand request, CancellationToken cancellationToken)
    {
        // The template, folder and space are loaded with the report because the access check below
        // reads report.Template.Folder.Space.
        var report = await reportRepository.GetByIdAsync(request.Id, includes:
            [
                new IncludeSingle<Report, ReportTemplate>(x => x.Template)
                    .ThenInclude(x => x.Folder)
                    .ThenInclude(x => x.Space),
            ], cancellationToken: cancellationToken);

        // A lack of access is reported as not found, the same as a missing report.
        if (report is null || !await userPermissionService.CurrentUserHasSpaceAccess(report.Template.Folder.Space, cancellationToken))
        {
            throw new NotFoundException(request.Id, ErrorCode.ReportNotFound, $"Report with ID {request.Id} not found.");
        }

        // A report without errors is refused with a rule violation instead of being quietly
        // accepted.
        if (!report.HasErrors)
        {
            throw new ApplicationRuleException(ErrorCode.ReportCannotBeIgnored, "Can only ignore reports that have errors.");
        }

        report.IgnoreErrors();
    }
}
