/*
 * Writes every report-schedule-created domain event to the event log by passing the notification
 * unchanged to the event log service and awaiting it, with the caller's cancellation token passed
 * through.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.DomainEventHandlers;

public class ReportScheduleCreatedEventHandler(
    IEventLogService eventLogService
) : IDomainEventHandler<ReportScheduleCreatedEvent>
{
    private readonly IEventLogService _eventLogService = eventLogService;

    public async Task Handle(ReportScheduleCreatedEvent notification, CancellationToken cancellationToken)
    {
        // There is no catch, so any exception from the log service reaches whoever dispatched the
        // event.
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
