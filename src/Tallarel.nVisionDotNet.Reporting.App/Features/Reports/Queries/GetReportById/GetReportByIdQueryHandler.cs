/*
 * Fetches one report by ID with its template, folder, space, schedule, file and creating user,
 * then checks the current user's access to the template's space. A report that passes is mapped to
 * ReportDto, and the DTO is then completed: the schedule's JSON fields are deserialized, email
 * addresses are filled in and the template's permission flags are set.
 */
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Services;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Queries.GetReportById;

public sealed class GetReportByIdQueryHandler(INVisionDbContext dbContext, IUserPermissionService userPermissionService,
    IReportScheduleMapService scheduleMapper, IMapper mapper) : IQueryHandler<GetReportByIdQuery, ReportDto?>
{
    private readonly INVisionDbContext _dbContext = dbContext;
    private readonly IUserPermissionService _userPermissionService = userPermissionService;
    private readonly IReportScheduleMapService _scheduleMapper = scheduleMapper;
    private readonly IMapper _mapper = mapper;

    public async Task<ReportDto?> Handle(GetReportByIdQuery request, CancellationToken cancellationToken)
    {
        // Query filters are bypassed so rows they would hide still load; AsSplitQuery sends each
        // Include as its own SQL statement, and the untracked results still share instances.
        var report = await _dbContext.Reports.IgnoreQueryFilters()
            .Include(x => x.Template)
                .ThenInclude(x => x.Folder)
                    .ThenInclude(x => x.Space)
            .Include(x => x.Schedule)
            .Include(x => x.File)
            .Include(x => x.CreatedByUser)
            .AsNoTrackingWithIdentityResolution()
            .AsSplitQuery()
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        // A missing report and a denied space both throw the same NotFoundException, so callers
        // cannot tell the two cases apart.
        if (report is null || !await _userPermissionService.CurrentUserHasSpaceAccess(report.Template.Folder.Space, cancellationToken))
            throw new NotFoundException(request.Id, ErrorCode.ReportNotFound, $"Report with ID {request.Id} not found.");

        var reportDto = _mapper.Map<Report, ReportDto>(report);

        if (reportDto.Schedule != null)
            await _scheduleMapper.DeserializeJsonsAsync(reportDto.Schedule, cancellationToken);

        // Recipient is null when the report has no schedule.
        ReportMappingConfig.DeserializeEmailAddresses(reportDto, reportDto.Schedule?.Recipient);

        _userPermissionService.FillPermissions<ReportTemplateSimpleDto>(reportDto.Template);

        return reportDto;
    }
}
