/*
 * Adds readable names to a folder-moved event and then writes it to the event log. It looks up the
 * old and new space names and, when a parent id is present, the old and new parent folder names,
 * storing each on the event itself. The lookups are awaited one after another because a single EF
 * Core context allows only one operation at a time. Logging comes last so the entry carries all
 * four names.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.DomainEventHandlers;

public class ReportTemplateFolderMovedEventHandler(
    IEventLogService eventLogService,
    INVisionDbContext dbContext) : IDomainEventHandler<ReportTemplateFolderMovedEvent>
{
    private readonly IEventLogService _eventLogService = eventLogService;
    private readonly INVisionDbContext _dbContext = dbContext;

    public async Task Handle(
        ReportTemplateFolderMovedEvent notification,
        CancellationToken cancellationToken)
    {
        // A space id that matches no row gives an empty string rather than null, so space names
        // are never null in the log.
        notification.OldSpaceName = await _dbContext.ReportTemplateSpaces
            .Where(x => x.Id == notification.OldSpaceId)
            .Select(x => x.Name)
            .FirstOrDefaultAsync(cancellationToken) ?? "";

        notification.NewSpaceName = await _dbContext.ReportTemplateSpaces
            .Where(x => x.Id == notification.NewSpaceId)
            .Select(x => x.Name)
            .FirstOrDefaultAsync(cancellationToken) ?? "";

        // The parent name stays null when the folder had no parent, and also when the id matches
        // no folder, since FirstOrDefaultAsync then returns null.
        notification.OldParentName = notification.OldParentId.HasValue
            ? await _dbContext.ReportTemplateFolders
                .Where(x => x.Id == notification.OldParentId)
                .Select(x => x.Name)
                .FirstOrDefaultAsync(cancellationToken)
            : null;

        notification.NewParentName = notification.NewParentId.HasValue
            ? await _dbContext.ReportTemplateFolders
                .Where(x => x.Id == notification.NewParentId)
                .Select(x => x.Name)
                .FirstOrDefaultAsync(cancellationToken)
            : null;

        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
