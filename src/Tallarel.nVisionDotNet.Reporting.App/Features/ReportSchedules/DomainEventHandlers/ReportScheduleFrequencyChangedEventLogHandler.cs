/*
 * Records each ReportScheduleFrequencyChangedEvent in the event log by passing the event object,
 * unchanged, to IEventLogService.AddAsync with the cancellation token. Another handler in this
 * folder also implements this event's interface and queues an occurrence sync.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.DomainEventHandlers;

public class ReportScheduleFrequencyChangedEventLogHandler(IEventLogService eventLogService)
    : IDomainEventHandler<ReportScheduleFrequencyChangedEvent>
{
    private readonly IEventLogService _eventLogService = eventLogService;

    public async Task Handle(ReportScheduleFrequencyChangedEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
