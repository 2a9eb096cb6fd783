/*
 * Makes sure the database holds the root folder, and the space above it, for a predefined folder
 * definition, and returns the folder entity. The space is handled first because the folder lookup
 * needs its Id. Each entity is matched by its localized name. If no match exists, a new one is
 * created and added. If one exists, it takes over the predefined code, and any other row holding
 * that code is marked not predefined. Nothing is saved here, so the caller must save the context
 * afterwards.
 */
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;

public class PredefinedReportTemplateFolderService(
    IPredefinedReportTemplateService predefinedReportTemplateService,
    INVisionDbContext dbContext) : IPredefinedReportTemplateFolderService
{
    private readonly IPredefinedReportTemplateService _predefinedReportTemplateService = predefinedReportTemplateService;
    private readonly INVisionDbContext _dbContext = dbContext;

    public async Task<ReportTemplateFolder> GetOrCreateAndAddFolderAsync(
        PredefinedReportTemplateFolder predefinedReportTemplateFolder,
        CancellationToken cancellationToken)
    {
        // The space must exist, at least as an added entity, before the folder can be created,
        // because a new space's Id is passed on as the folder's spaceId.
        ReportTemplateSpace space = await GetOrCreateAndAddSpaceAsync(predefinedReportTemplateFolder.Space, cancellationToken);

        string folderName = _predefinedReportTemplateService.GetLocalizedFolderName(predefinedReportTemplateFolder);

        // Only root folders (ParentId null) in this space count as a match. A folder with the same
        // name nested under another folder, or in another space, is not reused.
        ReportTemplateFolder? folder = await _dbContext.ReportTemplateFolders.FirstOrDefaultAsync(x => x.Name == folderName && x.SpaceId == space.Id && x.ParentId == null, cancellationToken);

        if (folder == null)
        {
            folder = ReportTemplateFolder.CreatePredefined(
                code: predefinedReportTemplateFolder.Code,
                name: folderName,
                spaceId: space.Id,
                parentId: null);

            await _dbContext.ReportTemplateFolders.AddAsync(folder, cancellationToken);
        }
        else
        {
            // The name matched but the code did not. Another folder may still carry this code. It
            // loses its predefined status so that only the matched folder keeps the code.
            if (folder.Code != predefinedReportTemplateFolder.Code)
            {
                ReportTemplateFolder? folderToMarkAsNotPredefined = await _dbContext.ReportTemplateFolders
                    .FirstOrDefaultAsync(x => x.Code == predefinedReportTemplateFolder.Code, cancellationToken);

                folderToMarkAsNotPredefined?.MarkAsNotPredefined();
            }

            // This runs whether the code matched or not, so an existing folder always ends up with
            // the predefined code.
            folder.RestorePredefined(predefinedReportTemplateFolder.Code);
        }

        return folder;
    }

    private async Task<ReportTemplateSpace> GetOrCreateAndAddSpaceAsync(
        PredefinedReportTemplateSpace predefinedReportTemplateSpace,
        CancellationToken cancellationToken)
    {
        string spaceName = _predefinedReportTemplateService.GetLocalizedSpaceName(predefinedReportTemplateSpace);

        // The space is matched by name across all spaces, not by code. If the localized name
        // changes, the old row is not found, and the else branch moves the code onto the newly
        // created row.
        ReportTemplateSpace? space = await _dbContext.ReportTemplateSpaces
            .FirstOrDefaultAsync(x => x.Name == spaceName, cancellationToken);

        if (space == null)
        {
            space = ReportTemplateSpace.CreatePredefined(
                code: predefinedReportTemplateSpace.Code,
                name: spaceName,
                predefinedSpaceType: predefinedReportTemplateSpace.ToEnum());

            await _dbContext.ReportTemplateSpaces.AddAsync(space, cancellationToken);
        }
        else
        {
            if (space.Code != predefinedReportTemplateSpace.Code)
            {
                ReportTemplateSpace? spaceToMarkAsNotPredefined = await _dbContext.ReportTemplateSpaces
                    .FirstOrDefaultAsync(x => x.Code == predefinedReportTemplateSpace.Code, cancellationToken);

                spaceToMarkAsNotPredefined?.MarkAsNotPredefined();
            }

            // Unlike the folder, the space also gets its predefined type back from ToEnum.
            space.RestorePredefined(predefinedReportTemplateSpace.Code, predefinedReportTemplateSpace.ToEnum());
        }

        return space;
    }
}
