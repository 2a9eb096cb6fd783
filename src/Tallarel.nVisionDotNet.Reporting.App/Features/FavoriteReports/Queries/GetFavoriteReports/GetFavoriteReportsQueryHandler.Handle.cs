/*
 * Builds one page of the current user's favorite reports. All of the user's favorites are loaded
 * at once, with their template's folder, space and space groups plus their schedule. Each is then
 * checked, mapped and enriched, and only afterwards is the page cut from the list in memory.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.FavoriteReports.Queries.GetFavoriteReports;

using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Reporting.Contracts.FavoriteReports;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Microsoft.EntityFrameworkCore;

public sealed partial class GetFavoriteReportsQueryHandler
{
    /// <summary>
    /// The current user's favorites, newest first, a page at a time; templates the user can no
    /// longer reach are left out, and each template gets the user's permissions.
    /// </summary>
    public async Task<PageResult<FavoriteReportDto>> Handle(GetFavoriteReportsQuery request, CancellationToken cancellationToken)
    {
        var favorites = await _dbContext.FavoriteReports
            .Where(x => x.UserId == _callContext.UserId)
            .Include(x => x.Template).ThenInclude(x => x.Folder).ThenInclude(x => x.Space).ThenInclude(x => x.UserGroups)
            .Include(x => x.Schedule)
            .OrderByDescending(x => x.CreationDate)
            .ToListAsync(cancellationToken);

        var items = new List<FavoriteReportDto>();
        foreach (var favorite in favorites)
        {
            // Access is checked one favorite at a time after loading; a skipped favorite counts
            // neither in the page nor in the total.
            if (!await userPermissionService.CurrentUserHasSpaceAccess(favorite.Template.Folder.Space, cancellationToken))
                continue;

            var template = userPermissionService.FillPermissions(_mapper.Map<ReportTemplateSimpleDto>(favorite.Template));
            template.IsFavorite = true;
            ReportScheduleSimpleDto? schedule = null;
            if (favorite.Schedule is not null)
            {
                schedule = _mapper.Map<ReportScheduleSimpleDto>(favorite.Schedule);
                // The schedule DTO is completed in place by scheduleMapper before it is added.
                await scheduleMapper.DeserializeJsonsAsync(schedule, cancellationToken);
            }

            // The ! only quiets the nullability check; favorites without a schedule carry a null
            // Schedule.
            items.Add(new FavoriteReportDto { Template = template, Schedule = schedule!, CreatedDate = favorite.CreationDate });
        }

        // PageNumber is 1-based: with 25 visible favorites, page 2 of size 10 skips 10 and returns
        // items 11 to 20, with a total of 25.
        var page = items.Skip((request.PageNumber - 1) * request.PageSize).Take(request.PageSize).ToList();
        return new PageResult<FavoriteReportDto>(request.PageNumber, request.PageSize, items.Count, page);
    }
}
