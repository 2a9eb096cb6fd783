/*
 * Maps three report schedule events (frequency changed, created and deleted) onto the same
 * follow-up. Each Handle passes the event's EntityId to SyncAsync, which queues a
 * SyncReportScheduleOccurrenceAsyncCommand through the command scheduler. Only the id travels with
 * the command, so the event's other contents play no part in the sync.
 */
using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.AsyncCommands.SyncReportScheduleOccurrence;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.DomainEventHandlers;

public sealed class ReportScheduleFrequencyChangedDomainEventHandler(ICommandScheduler commandScheduler) :
    IDomainEventHandler<ReportScheduleFrequencyChangedEvent>,
    IDomainEventHandler<ReportScheduleCreatedEvent>,
    IDomainEventHandler<ReportScheduleDeletedEvent>
{
    private ICommandScheduler _commandScheduler=commandScheduler;

    public async Task Handle(ReportScheduleFrequencyChangedEvent notification, CancellationToken cancellationToken)
    {
        await SyncAsync(notification.EntityId);
    }

    public async Task Handle(ReportScheduleCreatedEvent notification, CancellationToken cancellationToken)
    {
        await SyncAsync(notification.EntityId);
    }

    public async Task Handle(ReportScheduleDeletedEvent notification, CancellationToken cancellationToken)
    {
        await SyncAsync(notification.EntityId);
    }

    /// <summary>
    /// Shared by all three Handle methods; it reads no other state, so every event type queues an
    /// identical command for its schedule id.
    /// </summary>
    private async Task SyncAsync(Guid reportScheduleId)
    {
        await _commandScheduler.ScheduleAsync(
            new SyncReportScheduleOccurrenceAsyncCommand
            {
                ReportScheduleId = reportScheduleId
            });
    }
}
