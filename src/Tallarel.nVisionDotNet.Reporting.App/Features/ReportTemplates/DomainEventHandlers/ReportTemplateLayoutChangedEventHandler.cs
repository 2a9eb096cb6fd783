/*
 * Records every report-template-layout-changed domain event in the event log by passing it
 * straight to the injected event log service. The handler holds no state apart from that service.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.DomainEventHandlers;

public class ReportTemplateLayoutChangedEventHandler : IDomainEventHandler<ReportTemplateLayoutChangedEvent>
{
    private readonly IEventLogService _eventLogService;

    public ReportTemplateLayoutChangedEventHandler(IEventLogService eventLogService)
    {
        _eventLogService = eventLogService;
    }

    /// <summary>
    /// The write is awaited, so a logging failure is not swallowed.
    /// </summary>
    public async Task Handle(ReportTemplateLayoutChangedEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
