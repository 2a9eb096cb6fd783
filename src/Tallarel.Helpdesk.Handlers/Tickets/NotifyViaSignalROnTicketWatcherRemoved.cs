/*
 * Relays a watcher being removed from a ticket to connected clients as a real-time event. The
 * event carries the domain event's origin, ticket id and event id.
 */
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents;
using Tallarel.Helpdesk.SignalR.SignalREvents.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class NotifyViaSignalROnTicketWatcherRemoved : IHandle<TicketWatcherRemoved>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnTicketWatcherRemoved(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(TicketWatcherRemoved domainEvent)
        {
            // The values pass straight through, with no repository lookup and one event per domain
            // event.
            _signalRContext.TrigerEvent(new TicketWatcherRemovedEvent(domainEvent.Origin, domainEvent.TicketId, domainEvent.EventId));
        }
    }
}
