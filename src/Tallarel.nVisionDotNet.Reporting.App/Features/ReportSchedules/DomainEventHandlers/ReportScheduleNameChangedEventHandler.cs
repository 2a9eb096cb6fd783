/*
 * Writes each ReportScheduleNameChangedEvent to the event log by handing the event, unchanged, to
 * IEventLogService.AddAsync along with the cancellation token. Nothing else is read or changed,
 * and any failure from the service propagates to the caller.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.DomainEventHandlers;

public class ReportScheduleNameChangedEventHandler(IEventLogService eventLogService)
    : IDomainEventHandler<ReportScheduleNameChangedEvent>
{
    private readonly IEventLogService _eventLogService = eventLogService;

    public async Task Handle(ReportScheduleNameChangedEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);

    }
}
