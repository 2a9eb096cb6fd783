/*
 * Renames a report template folder. A missing id throws NotFoundException. When the requested name
 * differs from the current one, a folder with that name under the same space and parent throws
 * ConflictException, and a predefined folder throws ApplicationRuleException. Because the
 * duplicate check runs first, a predefined folder asked to take a name already in use reports the
 * conflict. Rename only changes the tracked entity, and nothing here saves the context.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.EditReportTemplateFolder;

public class EditReportTemplateFolderCommandHandler : ICommandHandler<EditReportTemplateFolderCommand>
{
    private INVisionDbContext _dbContext;

    public EditReportTemplateFolderCommandHandler(INVisionDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task Handle(EditReportTemplateFolderCommand command, CancellationToken cancellationToken)
    {
        var reportTemplateFolder = await _dbContext.ReportTemplateFolders
                                  .FirstOrDefaultAsync(x => x.Id == command.Id, cancellationToken)
                              ?? throw new NotFoundException(
                                  command.Id,
                                  ErrorCode.ReportTemplateFolderNotFound,
                                  $"Folder with id {command.Id} not found.");

        // An unchanged name skips every check, so resubmitting a predefined folder's current name
        // succeeds. The != comparison is ordinal, so a change in letter case alone counts as a new
        // name.
        if (reportTemplateFolder.Name != command.Name)
        {
            // Names need only be unique among folders sharing SpaceId and ParentId, and x.Id !=
            // command.Id keeps the folder itself out of the match.
            if (await _dbContext.ReportTemplateFolders.AnyAsync(
                    x => x.Name == command.Name && x.SpaceId == reportTemplateFolder.SpaceId &&
                         x.ParentId == reportTemplateFolder.ParentId && x.Id != command.Id, cancellationToken))
            {
                throw new ConflictException(
                    errorCode: ErrorCode.ReportTemplateFolderNameAlreadyExists,
                    additionalData: new { Name = command.Name },
                    message: $"Folder with name {command.Name} already exists.");
            }

            if (reportTemplateFolder.IsPredefined)
            {
                throw new ApplicationRuleException(
                    errorCode: ErrorCode.CannotEditPredefinedFolder,
                    additionalData: new { Name = command.Name },
                    message: $"Cannot edit predefined folder with name {command.Name}.");
            }

            reportTemplateFolder.Rename(command.Name);
        }
    }
}
