/*
 * Writes every dispatched report-template-deleted domain event to the event log as received. Note
 * that the delete command also writes this event type directly when it removes a row.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.DomainEventHandlers;

public class ReportTemplateDeletedEventHandler : IDomainEventHandler<ReportTemplateDeletedEvent>
{
    private readonly IEventLogService _eventLogService;

    public ReportTemplateDeletedEventHandler(IEventLogService eventLogService)
    {
        _eventLogService = eventLogService;
    }

    /// <summary>
    /// The write is awaited, so a failure in the event log service surfaces to the dispatcher.
    /// </summary>
    public async Task Handle(ReportTemplateDeletedEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
