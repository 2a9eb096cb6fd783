using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.App.Services
{
    /// <summary>
    /// Answers permission questions for the current user or a given user and adds permission flags
    /// to DTOs.
    /// </summary>
    public interface IUserPermissionService
    {
        /// <summary>
        /// Gets the ids of the operator groups of the given user.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<int[]> GetOperatorGroupsIds(int userId, CancellationToken cancellationToken);

        /// <summary>
        /// Checks if the user has at least read access to the given space.
        /// </summary>
        /// <param name="space"></param>
        /// <returns></returns>
        Task<bool> CurrentUserHasSpaceAccess(ReportTemplateSpace space, CancellationToken cancellationToken);

        /// <summary>
        /// Checks if the template is added under favorites
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<bool> IsTemplateFavoriteAsync(Guid templateId, CancellationToken cancellationToken);

        /// <summary>
        /// Fills the permissions for the given space.
        /// </summary>
        /// <param name="spaceDto"></param>
        /// <returns></returns>
        ReportTemplateSpaceDto FillPermissions(ReportTemplateSpaceDto spaceDto);

        /// <summary>
        /// Fills the permissions for the given space.
        /// </summary>
        /// <param name="spaceDto"></param>
        /// <returns></returns>
        ReportTemplateSpaceSimpleDto FillPermissions(ReportTemplateSpaceSimpleDto spaceDto);

        /// <summary>
        /// Fills the permissions for the given folder.
        /// </summary>
        /// <param name="folderDto"></param>
        /// <returns></returns>
        ReportTemplateFolderDto FillPermissions(ReportTemplateFolderDto folderDto);

        /// <summary>
        /// Fills the permissions for the given template.
        /// </summary>
        /// <param name="templateDto"></param>
        /// <returns></returns>
        TReportTemplateDto FillPermissions<TReportTemplateDto>(TReportTemplateDto templateDto) where TReportTemplateDto : IReportTemplateDto;

        /// <summary>
        /// Checks if current user can edit predefined report templates.
        /// </summary>
        /// <returns></returns>
        bool CanEditPredefinedTemplate();
    }
}
