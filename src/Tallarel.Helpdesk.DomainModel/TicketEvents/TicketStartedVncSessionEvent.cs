/*
 * Records the start of a VNC session on a ticket by passing the VncSessionStarted type to the VNC
 * session base class. A public parameterless constructor also exists.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents.Base;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketStartedVncSessionEvent : ATicketVncSessionEvent
    {
        public TicketStartedVncSessionEvent()
        {
        }

        public TicketStartedVncSessionEvent(Origin origin, Ticket ticket)
            : base(origin, ticket, TicketEventType.VncSessionStarted)
        {
        }
    }
}
