/*
 * Handles ReportDeliverySucceededEvent by passing the event object as it stands to the event log
 * service's AddAsync, forwarding the cancellation token.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.Reports.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.DomainEventHandlers;

public class ReportDeliverySucceededEventHandler(IEventLogService eventLogService) : IDomainEventHandler<ReportDeliverySucceededEvent>
{
    private readonly IEventLogService _eventLogService = eventLogService;

    /// <summary>
    /// No SaveAsync call follows here, unlike the report file download handler, which saves the
    /// event log explicitly.
    /// </summary>
    public async Task Handle(ReportDeliverySucceededEvent notification, CancellationToken cancellationToken) =>
        await _eventLogService.AddAsync(notification, cancellationToken);
}
