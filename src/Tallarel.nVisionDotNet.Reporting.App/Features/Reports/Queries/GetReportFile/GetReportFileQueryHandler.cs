/*
 * Serves a report's stored file for download. It loads the report with its template path, schedule
 * and file, and applies the same space-access check as the by-ID lookup. When no file is attached
 * it returns null. Otherwise it records a ReportFileDownloadedEvent, saves the event log, and
 * returns the file bytes and name, with the content type taken from the report's FileFormat.
 */
using Microsoft.EntityFrameworkCore;

using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.Reports.Events;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.Reports;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Queries.GetReportFile;

public sealed class GetReportFileQueryHandler(INVisionDbContext dbContext, IUserPermissionService userPermissionService,
    IEventLogService eventLogService) : IQueryHandler<GetReportFileQuery, ReportFileDownloadDto>
{
    private INVisionDbContext _dbContext = dbContext;
    private IUserPermissionService _userPermissionService = userPermissionService;
    private IEventLogService _eventLogService = eventLogService;

    public async Task<ReportFileDownloadDto?> Handle(GetReportFileQuery request, CancellationToken cancellationToken)
    {
        var report = await _dbContext.Reports.IgnoreQueryFilters()
            .Include(x => x.Template)
                .ThenInclude(x => x.Folder)
                    .ThenInclude(x => x.Space)
            .Include(x => x.Schedule)
            .Include(x => x.File)
            .AsNoTrackingWithIdentityResolution()
            .AsSplitQuery()
            .FirstOrDefaultAsync(x => x.Id == request.ReportId, cancellationToken);

        // Denied access is reported as not found, so the report's existence stays hidden.
        if (report is null || !await _userPermissionService.CurrentUserHasSpaceAccess(report.Template.Folder.Space, cancellationToken))
            throw new NotFoundException(request.ReportId, ErrorCode.ReportNotFound, $"Report with ID {request.ReportId} not found.");

        // Returning here skips the event log, so requests for file-less reports leave no entry.
        if (report.File == null)
            return null;

        // LastModifiedBy is the schedule's UpdatedBy, or null when the report has no schedule.
        await _eventLogService.AddAsync(
            new ReportFileDownloadedEvent(report.Id, report.Template.Name)
            {
                LastModifiedBy = report.Schedule?.UpdatedBy
            },
            cancellationToken);

        // The save runs before the DTO is built, so the download entry is written within this
        // request.
        await _eventLogService.SaveAsync(cancellationToken);

        return new ReportFileDownloadDto
        {
            Data = report.File.Data,
            FileName = report.File.FileName,
            ContentType = report.FileFormat.ToContentType()
        };
    }
}
