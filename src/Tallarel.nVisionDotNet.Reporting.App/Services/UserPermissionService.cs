/*
 * Decides what the current caller may do with report template spaces, folders and templates. It
 * draws on the ReportAdmin role from CallContext, the developer setting for editing predefined
 * templates, and group memberships read from the database. The FillPermissions overloads set the
 * Can* flags on DTOs: the template overload also fills its Space and Folder, and the space
 * overload walks every nested folder and template.
 */
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Settings;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.App.Services;

public class UserPermissionService : IUserPermissionService
{
    private readonly INVisionDbContext _dbContext;
    private readonly CallContext _callContext;
    private readonly IOptions<ReportingDeveloperSettings> _developerSettings;

    public UserPermissionService(
        INVisionDbContext dbContext,
        CallContext callContext,
        IOptions<ReportingDeveloperSettings> developerSettings
    )
    {
        _dbContext = dbContext;
        _callContext = callContext;
        _developerSettings = developerSettings;
    }

    /// <summary>
    /// Returns only the configured developer switch and ignores the caller's role.
    /// </summary>
    public bool CanEditPredefinedTemplate() =>
        _developerSettings.Value.AllowEditingPredefinedTemplates;

    public async Task<bool> CurrentUserHasSpaceAccess(
        ReportTemplateSpace space,
        CancellationToken cancellationToken
    )
    {
        // Predefined spaces are open to everyone; this check comes first, so these spaces never
        // need a user id.
        if (space.IsPredefined)
        {
            return true;
        }

        // admins not limited by groups
        if (_callContext.HasRole(NVisionRoles.ReportAdmin))
        {
            return true;
        }

        // Only non-admins reach this point, and UserId must be set here, because .Value throws on
        // a null.
        var operatorGroupIds = await GetOperatorGroupsIds(
            _callContext.UserId!.Value,
            cancellationToken
        );

        // && binds tighter than ||, so access means Everyone, or AdminAndUserGroup with at least
        // one of the space's groups among the caller's groups. For example, a space with groups
        // {3,7} and a caller in {7} passes; any other visibility denies non-admins.
        return space.Visibility == ReportTemplateSpaceVisibility.Everyone
            || space.Visibility == ReportTemplateSpaceVisibility.AdminAndUserGroup
            && space.UserGroups.Any(group => operatorGroupIds.Contains(group.UserGroupId));
    }

    /// <summary>
    /// Returns the ids of the groups the user belongs to as listed in UserAllGroups, which is empty
    /// if the user is in no group.
    /// </summary>
    public async Task<int[]> GetOperatorGroupsIds(int userId, CancellationToken cancellationToken)
    {
        return await _dbContext
            .UserAllGroups.Where(x => x.UserId == userId)
            .Select(x => x.UserGroupId)
            .ToArrayAsync(cancellationToken);
    }

    public async Task<bool> IsTemplateFavoriteAsync(
        Guid templateId,
        CancellationToken cancellationToken
    )
    {
        int? userId = _callContext.UserId;
        // Only favorites with no ScheduleId count, so making a schedule of this template a
        // favorite does not make the template itself a favorite.
        return await _dbContext.FavoriteReports.AnyAsync(
            x =>
                x.UserId == userId
                && x.TemplateId == templateId
                && x.ScheduleId == null, // only templates, not schedules
            cancellationToken
        );
    }

    public ReportTemplateSpaceSimpleDto FillPermissions(ReportTemplateSpaceSimpleDto spaceDto)
    {
        var isReportAdmin = _callContext.HasRole(NVisionRoles.ReportAdmin);

        // Predefined spaces can never be edited or deleted, even by admins; an admin can edit
        // access on any space except the event log one.
        spaceDto.CanEdit = isReportAdmin && !spaceDto.IsPredefined;
        spaceDto.CanDelete = isReportAdmin && !spaceDto.IsPredefined;
        spaceDto.CanEditAccess =
            isReportAdmin && spaceDto.PredefinedSpaceType != PredefinedSpaceType.EventLog;

        return spaceDto;
    }

    public ReportTemplateSpaceDto FillPermissions(ReportTemplateSpaceDto spaceDto)
    {
        var isReportAdmin = _callContext.HasRole(NVisionRoles.ReportAdmin);

        spaceDto.CanEdit = isReportAdmin && !spaceDto.IsPredefined;
        spaceDto.CanDelete = isReportAdmin && !spaceDto.IsPredefined;
        spaceDto.CanEditAccess =
            isReportAdmin && spaceDto.PredefinedSpaceType != PredefinedSpaceType.EventLog;

        foreach (var folder in spaceDto.Folders)
        {
            FillPermissions(folder, spaceDto);
        }

        return spaceDto;
    }

    private ReportTemplateFolderTreeDto FillPermissions(
        ReportTemplateFolderTreeDto folder,
        ReportTemplateSpaceDto spaceDto
    )
    {
        var isReportAdmin = _callContext.HasRole(NVisionRoles.ReportAdmin);

        // The AND keeps a false flag already on the DTO and clears every flag for non-admins.
        folder.CanEdit = isReportAdmin && folder.CanEdit;
        folder.CanMove = isReportAdmin && folder.CanMove;
        folder.CanDelete = isReportAdmin && folder.CanDelete;

        foreach (var subFolder in folder.Folders)
        {
            FillPermissions(subFolder, spaceDto);
        }

        foreach (var template in folder.ReportTemplates)
        {
            // Non-admins, and admins on a predefined or event-log template, get the developer
            // setting; only an admin on an ordinary template always gets true. For example, with
            // the setting off, a non-admin can edit no template.
            template.CanEdit =
                (
                    !isReportAdmin
                    || template.IsPredefined
                    || template.PredefinedSpaceType == PredefinedSpaceType.EventLog
                )
                    ? CanEditPredefinedTemplate()
                    : true;
            template.CanMove = isReportAdmin && !template.IsPredefined;
            template.CanDelete = isReportAdmin && !template.IsPredefined;
            // Whether a template can be a favorite depends on the enclosing space's type, not on
            // the template's own PredefinedSpaceType.
            template.CanAddToFavorite =
                spaceDto.PredefinedSpaceType != PredefinedSpaceType.EventLog;
        }

        return folder;
    }

    public ReportTemplateFolderDto FillPermissions(ReportTemplateFolderDto folderDto)
    {
        var isReportAdmin = _callContext.HasRole(NVisionRoles.ReportAdmin);

        folderDto.CanEdit = isReportAdmin && folderDto.CanEdit;
        folderDto.CanMove = isReportAdmin && folderDto.CanMove;
        folderDto.CanDelete = isReportAdmin && folderDto.CanDelete;

        return folderDto;
    }

    public TReportTemplateDto FillPermissions<TReportTemplateDto>(TReportTemplateDto templateDto)
        where TReportTemplateDto : IReportTemplateDto
    {
        var isReportAdmin = _callContext.HasRole(NVisionRoles.ReportAdmin);

        templateDto.CanEdit =
            (
                !isReportAdmin
                || templateDto.IsPredefined
                || templateDto.PredefinedSpaceType == PredefinedSpaceType.EventLog
            )
                ? CanEditPredefinedTemplate()
                : true;
        templateDto.CanMove = isReportAdmin && !templateDto.IsPredefined;
        templateDto.CanDelete = isReportAdmin && !templateDto.IsPredefined;
        templateDto.CanAddToFavorite =
            templateDto.Space.PredefinedSpaceType != PredefinedSpaceType.EventLog;

        // A soft-deleted template has every flag cleared, which overrides the role checks above.
        if (templateDto.SoftDeleted)
        {
            templateDto.CanEdit = false;
            templateDto.CanMove = false;
            templateDto.CanDelete = false;
            templateDto.CanAddToFavorite = false;
        }

        // Also fills the nested Space and Folder DTOs; the folder overload used here does not walk
        // into subfolders.
        FillPermissions(templateDto.Space);
        FillPermissions(templateDto.Folder);

        return templateDto;
    }
}
