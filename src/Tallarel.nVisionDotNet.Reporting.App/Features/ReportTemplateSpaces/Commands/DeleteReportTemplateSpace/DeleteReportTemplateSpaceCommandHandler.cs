/*
 * Deletes a report template space only if it is not predefined and has no live folders, then
 * writes a deletion event to the event log. An id that matches no space, or only a soft-deleted
 * one, counts as success and does nothing. The handler marks the entity for removal and queues the
 * event, but does not save changes itself.
 */
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.DeleteReportTemplateSpace;

public sealed class DeleteReportTemplateSpaceCommandHandler : ICommandHandler<DeleteReportTemplateSpaceCommand>
{
    private readonly INVisionDbContext dbContext;
    private readonly IEventLogService eventLogService;

    public DeleteReportTemplateSpaceCommandHandler(INVisionDbContext dbContext, IEventLogService eventLogService)
    {
        this.dbContext = dbContext;
        this.eventLogService = eventLogService;
    }

    public async Task Handle(DeleteReportTemplateSpaceCommand request, CancellationToken cancellationToken)
    {
        var reportTemplateSpace = await dbContext.ReportTemplateSpaces
            .FirstOrDefaultAsync(x => x.Id == request.Id && !x.SoftDeleted, cancellationToken);

        if (reportTemplateSpace is null)
        {
            // Returning without error means repeating a delete for the same id does no harm.
            return;
        }

        // The predefined check comes before the folder count, so a predefined space is refused
        // even when it has no folders.
        if (reportTemplateSpace.IsPredefined)
        {
            throw new ApplicationRuleException(ErrorCode.CannotDeletePredefinedSpace, $"Cannot delete predefined space with ID {request.Id}.");
        }

        // Only folders that are not soft-deleted block the delete. For example, two live folders
        // and one soft-deleted folder give folderCount 2 and the message "2 folder(s) depend on
        // it".
        var folderCount = await dbContext.ReportTemplateFolders
            .Where(x => x.SpaceId == request.Id && !x.SoftDeleted)
            .CountAsync(cancellationToken);

        if (folderCount > 0)
        {
            throw new ApplicationRuleException(ErrorCode.CannotDeleteSpaceBecauseIsAssignedToFolder, $"Cannot delete space. {folderCount} folder(s) depend on it.");
        }

        dbContext.ReportTemplateSpaces.Remove(reportTemplateSpace);

        // Id and Name come from the loaded entity after Remove, which only marks it for deletion,
        // so both values are still in memory for the event.
        await eventLogService.AddAsync(new ReportTemplateSpaceDeletedEvent(reportTemplateSpace.Id, reportTemplateSpace.Name), cancellationToken);
    }
}
