/*
 * Records every report-template-restored domain event in the event log by passing it directly to
 * the injected event log service. The handler has no logic beyond that write.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.DomainEventHandlers;

public class ReportTemplateRestoredEventHandler : IDomainEventHandler<ReportTemplateRestoredEvent>
{
    private readonly IEventLogService _eventLogService;

    public ReportTemplateRestoredEventHandler(IEventLogService eventLogService)
    {
        _eventLogService = eventLogService;
    }

    /// <summary>
    /// The write is awaited, so logging errors reach the dispatcher.
    /// </summary>
    public async Task Handle(ReportTemplateRestoredEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
