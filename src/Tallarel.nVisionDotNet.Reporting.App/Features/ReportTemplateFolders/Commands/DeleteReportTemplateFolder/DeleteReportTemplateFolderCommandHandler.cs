/*
 * Deletes a report template folder after a series of checks. An unknown id ends quietly, while a
 * predefined folder, a folder still referenced by templates, or a folder with child folders raises
 * ApplicationRuleException. The checks run in that order, so the first failing rule decides the
 * error code. Removal is only staged on the context, alongside an event added through the event
 * log service; nothing here saves the context.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;

using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.DeleteReportTemplateFolder;

public class DeleteReportTemplateFolderCommandHandler : ICommandHandler<DeleteReportTemplateFolderCommand>
{
    private INVisionDbContext _dbContext;
    private IEventLogService _eventLogService;

    public DeleteReportTemplateFolderCommandHandler(INVisionDbContext dbContext, IEventLogService eventLogService)
    {
        _dbContext = dbContext;
        _eventLogService = eventLogService;
    }

    public async Task Handle(DeleteReportTemplateFolderCommand command, CancellationToken cancellationToken)
    {
        var reportTemplateFolder = await _dbContext.ReportTemplateFolders
            .FirstOrDefaultAsync(f => f.Id == command.Id, cancellationToken);

        // An unknown id is not an error, so repeating a delete for the same id ends quietly.
        if (reportTemplateFolder is null)
        {
            return;
        }

        if (reportTemplateFolder.IsPredefined)
        {
            throw new ApplicationRuleException(
                ErrorCode.CannotDeletePredefinedFolder,
                $"Cannot delete predefined folder with ID {command.Id}."
            );
        }

        // Any template whose FolderId matches blocks deletion, so templates never end up pointing
        // at a removed folder.
        var isReportTemplateFolderUsed = await _dbContext.ReportTemplates
            .AnyAsync(x => x.FolderId == command.Id, cancellationToken);

        if (isReportTemplateFolderUsed)
        {
            throw new ApplicationRuleException(
                ErrorCode.CannotDeleteFolderBecauseIsAssignedToReport,
                $"Can't delete folder because is assigned to a report.");
        }

        // Only direct children are looked up, through their ParentId; any child at all blocks the
        // delete.
        var isSubFolderUsed = await _dbContext.ReportTemplateFolders
            .AnyAsync(x => x.ParentId == command.Id, cancellationToken);

        if (isSubFolderUsed)
        {
            throw new ApplicationRuleException(
                ErrorCode.CannotDeleteFolderBecauseIsAssignedSubfolder,
                $"Can't delete folder because is assigned to a subfolder.");
        }

        _dbContext.ReportTemplateFolders.Remove(reportTemplateFolder);

        // Id and Name come from the loaded entity, which Remove has only marked for deletion, so
        // both are still readable here.
        await _eventLogService.AddAsync(
            new ReportTemplateFolderDeletedEvent(
                reportTemplateFolder.Id,
                reportTemplateFolder.Name
            ), cancellationToken);
    }
}
