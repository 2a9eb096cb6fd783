/*
 * Tells connected clients that a ticket was deleted by raising four events in order. These are the
 * general tickets-changed event, a ticket-updated event with the flag set, the same event with the
 * flag cleared, and a deletion event keyed by the display id.
 */
using Tallarel.Core.Domain.ValueObject;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents;
using Tallarel.Helpdesk.SignalR.SignalREvents.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class NotifyViaSignalROnTicketRemoved : IHandle<TicketRemoved>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnTicketRemoved(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(TicketRemoved domainEvent)
        {
            _signalRContext.TrigerEvent(new TicketsUpdatedEvent(domainEvent.Origin));
            // Both flag values are sent with an empty event list, so listeners of either kind of
            // ticket-updated event refresh. The TicketUpdated handler uses true for end-user
            // events.
            _signalRContext.TrigerEvent(new TicketUpdatedEvent(domainEvent.Origin, domainEvent.Id, new TicketEventForSignalREvent[] { }, true));
            _signalRContext.TrigerEvent(new TicketUpdatedEvent(domainEvent.Origin, domainEvent.Id, new TicketEventForSignalREvent[] { }, false));
            _signalRContext.TrigerEvent(new TicketDeletedEvent(domainEvent.Origin, domainEvent.DisplayId));
        }
    }
}
