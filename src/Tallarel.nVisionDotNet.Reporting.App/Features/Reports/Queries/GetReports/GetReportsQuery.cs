/*
 * Returns one page of report list items, with the caller's access limited by role. Callers with
 * the ReportAdmin role skip the group lookup. All other callers have their operator group ids
 * loaded for their user id. These ids, together with the request's filter and ordering, form a
 * ReportSpecification with paging applied. The repository projects the matches into
 * ReportListItemDto items. Each item is then finished in place: its schedule JSON is deserialized,
 * its template permissions are filled, and its email addresses are deserialized. The page is then
 * wrapped with the request's page number and size.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Queries.GetReports;

using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Services;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Repositories;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.Reports.Query;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

public record GetReportsQuery : PageQuery<ReportListItemDto>
{
    public ReportsFiltering? Filter { get; init; }

    public ReportsOrdering? Order { get; init; }
}

public sealed class GetReportsQueryHandler(
    IReportRepository reportRepository,
    IUserPermissionService userPermissionService,
    IReportScheduleMapService scheduleMapper,
    CallContext callContext)
    : IQueryHandler<GetReportsQuery, PageResult<ReportListItemDto>>
{
    public async Task<PageResult<ReportListItemDto>> Handle(GetReportsQuery request, CancellationToken cancellationToken)
    {
        bool isAdmin = callContext.HasRole(NVisionRoles.ReportAdmin);
        // This stays null for admins and is set only for non-admins, after the awaited lookup.
        int[]? groupIds = null;

        if (!isAdmin)
        {
            groupIds = await userPermissionService.GetOperatorGroupsIds(callContext.GetUserId(), cancellationToken);
        }

        // A missing filter becomes an empty ReportsFiltering instance, while a missing order is
        // passed on as null.
        var combinedSpec = new ReportSpecification { OperatorGroupIds = groupIds, Filters = request.Filter ?? new(), Orders = request.Order }
            .ApplyPagging<ReportSpecification, Report>(request);

        // The WithDeleted variant of the repository query is used here.
        var reports = await reportRepository.GetWithDeletedAsync<ReportListItemDto>(combinedSpec, cancellationToken);

        foreach (var dto in reports.Items)
        {
            // Only items that have a schedule have their JSON deserialized, so unscheduled items
            // skip the await.
            if (dto.Schedule != null)
            {
                await scheduleMapper.DeserializeJsonsAsync(dto.Schedule, cancellationToken);
            }
            userPermissionService.FillPermissions(dto.Template);
            // When there is no schedule, a null recipient is passed in.
            ReportMappingConfig.DeserializeEmailAddresses(dto, dto.Schedule?.Recipient);
        }

        return reports.ToV1(request.PageNumber, request.PageSize);
    }
}
