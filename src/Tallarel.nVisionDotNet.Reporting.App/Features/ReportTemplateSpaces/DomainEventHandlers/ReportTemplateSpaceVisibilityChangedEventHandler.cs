/*
 * Handles the report-template-space-visibility-changed domain event by handing the event,
 * unchanged, to the event log service and awaiting that write with the caller's cancellation
 * token.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.DomainEventHandlers;

public class ReportTemplateSpaceVisibilityChangedEventHandler : IDomainEventHandler<ReportTemplateSpaceVisibilityChangedEvent>
{
    private readonly IEventLogService _eventLogService;

    public ReportTemplateSpaceVisibilityChangedEventHandler(IEventLogService eventLogService)
    {
        _eventLogService = eventLogService;
    }

    /// <summary>
    /// Adds no data of its own, so the log entry holds only what the event already carries.
    /// </summary>
    public async Task Handle(ReportTemplateSpaceVisibilityChangedEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
