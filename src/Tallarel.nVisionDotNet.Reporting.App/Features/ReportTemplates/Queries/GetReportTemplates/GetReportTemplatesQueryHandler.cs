/*
 * Builds the list of report templates the calling user may see, bypassing global query filters. It
 * loads every template with its space's visibility and user-group ids, then the caller's group ids
 * (skipped for report admins). Next it batch-loads folder DTOs and then the space DTOs those
 * folders point to, fetches each creator and updater user, and reads the caller's favourites.
 * Finally it filters for visibility and maps each template to a ReportTemplateSimpleDto. The call
 * context must carry a UserId, since Nullable.Value throws otherwise.
 */
using System.Collections.Immutable;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;
using Mapster;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplates;

public sealed class GetReportTemplatesQueryHandler(INVisionDbContext dbContext, CallContext callContext, IMapper mapper,
    IUserPermissionService userPermissionService, Users.Repositories.IUserRepository userRepository)
    : IQueryHandler<GetReportTemplatesQuery, IReadOnlyCollection<ReportTemplateSimpleDto>>
{
    public async Task<IReadOnlyCollection<ReportTemplateSimpleDto>> Handle(GetReportTemplatesQuery request,
        CancellationToken cancellationToken)
    {
        // Global query filters are bypassed here and in the folder and space queries below, so
        // rows those filters would hide are still read.
        var queryBuilder = dbContext.ReportTemplates.IgnoreQueryFilters().Include(r => r.Folder).ThenInclude(f => f.Space);

        // One query materialises every template. A folder without a space is treated as visible to
        // Everyone with no group ids, so the filter below lets it through for all users.
        var reports = await queryBuilder
            .Select(r => new
            {
                r.Id,
                r.Url,
                r.Name,
                r.FolderId,
                r.Description,
                r.IsPredefined,
                r.PredefinedSpaceType,
                r.IsActive,
                Visibility = r.Folder.Space == null ? ReportTemplateSpaceVisibility.Everyone : r.Folder.Space.Visibility,
                UserGroupIds = r.Folder.Space == null ? Array.Empty<int>() : r.Folder.Space.UserGroups.Select(ug => ug.UserGroupId).Cast<int>(),
                r.CreatedBy,
                r.CreatedDate,
                r.UpdatedBy,
                r.UpdatedDate
            })
            .ToListAsync(cancellationToken);

        // For admins userGroupIds stays empty, which is harmless because isAdmin short-circuits
        // the visibility check.
        var isAdmin = callContext.HasRole(NVisionRoles.ReportAdmin);
        var userGroupIds = new List<int>();
        if (isAdmin == false)
        {
            foreach (var groupId in await userRepository.GetUserGroupIdsAsync(callContext.UserId!.Value, cancellationToken))
            {
                userGroupIds.Add(groupId);
            }
        }

        // Union removes duplicates, so a user who both created and updated templates is fetched
        // only once below.
        var userIds = reports
            .Where(x => x.CreatedBy.HasValue)
            .Select(x => x.CreatedBy.Value)
            .Union(reports
                .Where(x => x.UpdatedBy.HasValue)
                .Select(x => x.UpdatedBy.Value))
            .ToList();

        // Folders are loaded in one batched query keyed by Id. Spaces must be resolved afterwards
        // because their ids come from the folder DTOs, not the template rows.
        var folders = reports
            .Select(x => x.FolderId)
            .Distinct()
            .ToArray();
        var folderDts = await dbContext.ReportTemplateFolders
            .IgnoreQueryFilters()
            .Where(folder => folders.Contains(folder.Id))
            .ProjectToType<ReportTemplateFolderDto>(mapper.Config)
            .ToDictionaryAsync(f => f.Id, cancellationToken);

        var spaces = folderDts.Values
            .Select(x => x.SpaceId)
            .Distinct()
            .ToArray();
        var spaceDts = await dbContext.ReportTemplateSpaces
            .IgnoreQueryFilters()
            .Where(space => spaces.Contains(space.Id))
            .ProjectToType<ReportTemplateSpaceSimpleDto>(mapper.Config)
            .ToDictionaryAsync(f => f.Id, cancellationToken);

        // Each distinct user id costs one sequential repository call.
        var userDts = new Dictionary<int, UserDto>();
        foreach (var userId in userIds)
        {
            userDts[userId] = await userRepository.GetUserDtoAsync(userId, cancellationToken);
        }

        // Favourites are read for every caller, admins included, and put in a HashSet for
        // constant-time Contains checks per template.
        var favoriteTemplateIds = (await userRepository.GetFavoriteTemplates(callContext.UserId!.Value)).ToHashSet();

        // Predefined templates are kept only when active, while others are kept regardless of
        // IsActive. Visibility passes for admins, for Everyone spaces, or when the groups overlap:
        // a space with groups {3, 7} and a user in {7} intersect, so the template is shown. The
        // dictionary indexers expect every FolderId and its SpaceId to have been loaded above, and
        // a missing key throws KeyNotFoundException.
        var simpleReportDtos = reports
            .Where(report => (report.IsPredefined == false || report.IsActive)
                             && (isAdmin || report.Visibility == ReportTemplateSpaceVisibility.Everyone || report.UserGroupIds.Intersect(userGroupIds).Any()))
            .Select(report => new ReportTemplateSimpleDto
            {
                Id = report.Id,
                Url = report.Url,
                Name = report.Name,
                Folder = folderDts[report.FolderId],
                Space = spaceDts[folderDts[report.FolderId].SpaceId],
                Description = report.Description,
                IsPredefined = report.IsPredefined,
                PredefinedSpaceType = report.PredefinedSpaceType,
                CreatedDate = report.CreatedDate,
                CreatedBy = report.CreatedBy.HasValue ? userDts[report.CreatedBy.Value] : null,
                UpdatedDate = report.UpdatedDate,
                UpdatedBy = report.UpdatedBy.HasValue ? userDts[report.UpdatedBy.Value] : null,
                SoftDeleted = false,
                IsFavorite = favoriteTemplateIds.Contains(report.Id)
            });

        // Enumerating here runs the deferred filter and mapping once and returns a fixed snapshot.
        return simpleReportDtos.ToImmutableArray();
    }
}
