/*
 * Writes every dispatched report-template-created domain event to the event log unchanged, through
 * the injected event log service. The handler does no filtering, so every created event it
 * receives produces one log write.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.DomainEventHandlers;

public sealed class ReportTemplateCreatedEventHandler : IDomainEventHandler<ReportTemplateCreatedEvent>
{
    private readonly IEventLogService _eventLogService;

    public ReportTemplateCreatedEventHandler(IEventLogService eventLogService)
    {
        _eventLogService = eventLogService;
    }

    /// <summary>
    /// The write is awaited, so any exception from the event log service propagates to whatever
    /// dispatched the event.
    /// </summary>
    public async Task Handle(ReportTemplateCreatedEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
