/*
 * Records every report-template-name-changed domain event in the event log, passing the event
 * unchanged to the injected event log service. The handler has no logic beyond that single awaited
 * write.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.DomainEventHandlers;

public class ReportTemplateNameChangedEventHandler : IDomainEventHandler<ReportTemplateNameChangedEvent>
{
    private readonly IEventLogService _eventLogService;

    public ReportTemplateNameChangedEventHandler(IEventLogService eventLogService)
    {
        _eventLogService = eventLogService;
    }

    /// <summary>
    /// The write is awaited, so an exception from the event log service propagates to the caller.
    /// </summary>
    public async Task Handle(ReportTemplateNameChangedEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
