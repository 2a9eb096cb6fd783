/*
 * Logs each ReportScheduleRecipientsRemovedEvent by passing it unchanged to
 * IEventLogService.AddAsync with the cancellation token. The event's contents are stored as given,
 * with no check of how many recipients it names.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.DomainEventHandlers;

public class ReportScheduleRecipientsRemovedEventHandler(IEventLogService eventLogService)
    : IDomainEventHandler<ReportScheduleRecipientsRemovedEvent>

{
    private readonly IEventLogService _eventLogService = eventLogService;

    public async Task Handle(ReportScheduleRecipientsRemovedEvent notification, CancellationToken cancellationToken)
    {
        await _eventLogService.AddAsync(notification, cancellationToken);

    }
}
