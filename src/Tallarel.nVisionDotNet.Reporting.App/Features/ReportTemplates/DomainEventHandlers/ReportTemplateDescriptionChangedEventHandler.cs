/*
 * Records every report-template-description-changed domain event in the event log, passing the
 * event through unchanged to the event log service. The handler has no logic beyond that single
 * write.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.DomainEventHandlers;

public class ReportTemplateDescriptionChangedEventHandler : IDomainEventHandler<ReportTemplateDescriptionChangedEvent>
{
    private readonly IEventLogService _eventLogService;

    public ReportTemplateDescriptionChangedEventHandler(IEventLogService eventLogService)
    {
        _eventLogService = eventLogService;
    }

    /// <summary>
    /// The write is awaited, so errors from the event log service reach the caller.
    /// </summary>
    public async Task Handle(ReportTemplateDescriptionChangedEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
