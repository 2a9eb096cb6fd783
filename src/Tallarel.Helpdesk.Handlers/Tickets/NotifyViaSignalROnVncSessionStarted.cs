/*
 * Relays the start of a VNC session on a ticket to connected clients as a real-time event carrying
 * the origin and ticket id.
 */
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents;
using Tallarel.Helpdesk.SignalR.SignalREvents.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class NotifyViaSignalROnVncSessionStarted : IHandle<TicketVncSessionStarted>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnVncSessionStarted(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(TicketVncSessionStarted domainEvent)
        {
            // Only the origin and ticket id are passed on; no lookup happens before the event is
            // sent, and one event is sent per domain event.
            _signalRContext.TrigerEvent(new TicketVncSessionStartedEvent(domainEvent.Origin, domainEvent.TicketId));
        }
    }
}
