/*
 * Creates an on-demand report from the newest version of a template and queues its generation to
 * run asynchronously. The template is loaded with its folder and space so that access can be
 * checked. The submitted parameters are validated against that version's layout and then turned
 * into time-stamped snapshots stored on the new report. The file itself is produced by the
 * scheduled RunReportAsyncCommand, so the caller gets the report id back first.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.RunReport;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Commands.GenerateReport;

public sealed class GenerateReportCommandHandler(
    INVisionDbContext dbContext,
    IUserPermissionService userPermissionService,
    ICommandScheduler commandScheduler,
    ILayoutService layoutService,
    CallContext callContext)
    : ICommandHandler<GenerateReportCommand, Guid>
{
    public async Task<Guid> Handle(GenerateReportCommand request, CancellationToken cancellationToken)
    {
        var template = await dbContext.ReportTemplates
            .Include(x => x.Folder)
            .ThenInclude(x => x.Space)
            .FirstOrDefaultAsync(x => x.Id == request.TemplateId, cancellationToken);
        
        // The latest version is the one with the highest Number: with versions 1, 2 and 3, version
        // 3 is used.
        var templateVersion = await dbContext.ReportTemplateVersions
            .Where(x => x.ReportTemplateId == request.TemplateId)
            .OrderByDescending(x => x.Number)
            .FirstOrDefaultAsync(cancellationToken);
        
        // A missing template, a missing version and a lack of space access all raise the same
        // not-found error, so callers cannot tell an inaccessible template from an absent one.
        if (template is null || templateVersion is null || !await userPermissionService.CurrentUserHasSpaceAccess(template.Folder.Space, cancellationToken))
        {
            throw new NotFoundException(request.TemplateId, ErrorCode.ReportTemplateNotFound, $"Report template with ID {request.TemplateId} not found.");
        }
        
        layoutService.ValidateParameters(templateVersion.LayoutData, request.Parameters);

        // The same timestamp is used for the snapshots and for both report times, so they match
        // exactly.
        var now = DateTime.UtcNow;
        
        var parameterSnapshots = request.Parameters
                .Select(x => x.ToSnapshot(now))
                .ToArray()
                .SerializeParameterSnapshots();
        
        var report = Report.CreateOnDemand(template, templateVersion, now, now, request.FileFormat, parameterSnapshots, callContext.GetUserId());
        
        dbContext.Reports.Add(report);

        await commandScheduler.ScheduleAsync(new RunReportAsyncCommand
        {
            ReportId = report.Id,
        });

        return report.Id;
    }
}
