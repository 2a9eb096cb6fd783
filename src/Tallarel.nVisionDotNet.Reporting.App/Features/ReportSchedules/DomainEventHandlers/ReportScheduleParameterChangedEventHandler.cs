/*
 * Writes each ReportScheduleParameterChangedEvent to the event log by passing the event object as
 * is to IEventLogService.AddAsync with the caller's cancellation token. The handler keeps no state
 * beyond the injected service and transforms nothing.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.DomainEventHandlers;

public class ReportScheduleParameterChangedEventHandler(IEventLogService eventLogService)
    : IDomainEventHandler<ReportScheduleParameterChangedEvent>
{
    private readonly IEventLogService _eventLogService = eventLogService;

    public async Task Handle(ReportScheduleParameterChangedEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);

    }
}
