/*
 * Logs a report-template-moved domain event after adding the previous folder's name. That name is
 * looked up by the event's OldFolderId. The event object itself is changed before it is handed to
 * the event log service, so the stored entry carries a readable folder name as well as the id.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.DomainEventHandlers;

public class ReportTemplateMovedEventHandler : IDomainEventHandler<ReportTemplateMovedEvent>
{
    private readonly IEventLogService _eventLogService;
    private readonly INVisionDbContext _dbContext;

    public ReportTemplateMovedEventHandler(IEventLogService eventLogService, INVisionDbContext dbContext)
    {
        _eventLogService = eventLogService;
        _dbContext = dbContext;
    }

    public async Task Handle(ReportTemplateMovedEvent notification, CancellationToken cancellationToken)
    {
        // Only the Name column is queried. When no folder matches the old id, or the name is null,
        // OldFolderName becomes an empty string rather than null.
        notification.OldFolderName = await _dbContext.ReportTemplateFolders
                                         .Where(x => x.Id == notification.OldFolderId)
                                         .Select(x => x.Name)
                                         .FirstOrDefaultAsync(cancellationToken)
                                     ?? string.Empty;

        // Logging comes after the name is filled in. In the reverse order, the entry would lack
        // the old folder name.
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
