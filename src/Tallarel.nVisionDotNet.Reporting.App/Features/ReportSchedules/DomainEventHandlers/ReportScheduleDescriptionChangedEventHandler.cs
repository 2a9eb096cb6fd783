/*
 * Writes every description-changed event of a report schedule to the event log by passing the
 * notification unchanged to the event log service and awaiting it, with cancellation passed
 * through.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.DomainEventHandlers;

public class ReportScheduleDescriptionChangedEventHandler(
    IEventLogService eventLogService
) : IDomainEventHandler<ReportScheduleDescriptionChangedEvent>
{
    private readonly IEventLogService _eventLogService = eventLogService;


    public async Task Handle(ReportScheduleDescriptionChangedEvent notification, CancellationToken cancellationToken)
    {
        // Nothing is caught here, so a failure to write the log surfaces to the code that
        // dispatched the event.
        await _eventLogService.AddAsync(notification, cancellationToken);
    }
}
