/*
 * Moves a batch of report template folders into a target space and, optionally, under a parent
 * folder. Validation runs in a fixed order against the database context: the space exists, the
 * parent exists and sits in that space, the nesting limit holds, every requested folder exists, no
 * name clashes, and no predefined templates are inside. The first failed check throws, and no
 * folder is moved. Only after every check passes does each loaded folder receive the new location
 * through its own Move method.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.MoveReportTemplateFolders;

public class MoveReportTemplateFoldersCommandHandler : ICommandHandler<MoveReportTemplateFoldersCommand>
{
    private readonly INVisionDbContext _dbContext;

    public MoveReportTemplateFoldersCommandHandler(INVisionDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task Handle(MoveReportTemplateFoldersCommand command, CancellationToken cancellationToken)
    {
        var spaceExists = await _dbContext.ReportTemplateSpaces
            .AnyAsync(x => x.Id == command.NewSpaceId, cancellationToken);

        if (!spaceExists)
        {
            throw new ApplicationRuleException(
                ErrorCode.ReportTemplateSpaceNotFound,
                new { Id = command.NewSpaceId },
                $"Space with id {command.NewSpaceId} not found.");
        }

        // A null parent means the folders go to the space's top level, so the parent and nesting
        // checks are skipped.
        if (command.NewParentId is not null)
        {
            var parentProjection = await _dbContext.ReportTemplateFolders
                .Where(x => x.Id == command.NewParentId)
                .Select(x => new { x.SpaceId, x.ParentId })
                .FirstOrDefaultAsync(cancellationToken);

            if (parentProjection is null)
            {
                throw new ApplicationRuleException(
                    ErrorCode.ReportTemplateFolderNotFound,
                    new { Id = command.NewParentId.Value },
                    $"Folder with id {command.NewParentId.Value} not found.");
            }

            if (parentProjection.SpaceId != command.NewSpaceId)
            {
                throw new ApplicationRuleException(
                    ErrorCode.ParentReportTemplateFolderIsInDifferentSpace,
                    "Parent folder is in a different space.");
            }

            // Folders may be only two levels deep. The move is refused if the target parent
            // already has a parent, or if any moved folder has children. For example, moving
            // folder F, which holds child C, under top-level folder P would put C on a third
            // level.
            var parentIsNested = parentProjection.ParentId is not null ||
                                 await _dbContext.ReportTemplateFolders
                                     .AnyAsync(x => x.ParentId != null &&
                                                    command.ReportTemplateFolderIds.Contains(x.ParentId.Value), cancellationToken);

            if (parentIsNested)
            {
                throw new ApplicationRuleException(
                    ErrorCode.ReportTemplateFolderCannotBeNestedMore,
                    "Folder can't be nested more");
            }
        }

        var folders = await _dbContext.ReportTemplateFolders
            .Where(x => command.ReportTemplateFolderIds.Contains(x.Id))
            .ToListAsync(cancellationToken);

        // Except returns the requested ids that were not loaded. FirstOrDefault gives Guid.Empty
        // when none are missing, which the next check relies on.
        var missingId = command.ReportTemplateFolderIds.Except(folders.Select(x => x.Id)).FirstOrDefault();

        if (missingId != Guid.Empty)
        {
            throw new NotFoundException(missingId, default, $"Report template folder with id {missingId} not found.");
        }

        var names = folders.Select(x => x.Name);
        // Looks for any folder in the target space and parent whose name matches a moved folder's
        // name.
        var duplicateName = await _dbContext.ReportTemplateFolders
            .AnyAsync(x => names.Contains(x.Name) &&
                           x.SpaceId == command.NewSpaceId &&
                           x.ParentId == command.NewParentId,
                cancellationToken);

        if (duplicateName)
        {
            throw new ConflictException(ErrorCode.ReportTemplateFolderNameAlreadyExistsInTargetLocation, "Folder with this name already exists in the target location.");
        }

        // A single predefined template in any requested folder blocks the whole batch.
        var includesPredefinedTemplates = await _dbContext.ReportTemplates
            .AnyAsync(x => command.ReportTemplateFolderIds.Contains(x.FolderId) &&
                          x.IsPredefined,
                cancellationToken);

        if (includesPredefinedTemplates)
        {
            throw new ApplicationRuleException(
                ErrorCode.CannotMoveFolderWithPredefinedTemplates,
                "Cannot move folder with predefined templates.");
        }

        // These entities were loaded by the query above, so Move changes the tracked instances in
        // place.
        foreach (var folder in folders)
        {
            folder.Move(command.NewSpaceId, command.NewParentId);
        }
    }
}
