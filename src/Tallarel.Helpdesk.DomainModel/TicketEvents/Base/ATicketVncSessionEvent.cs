/*
 * Base for VNC session events that forwards origin, ticket and type to TicketEvent with false and
 * no explicit creation date.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents.Base
{
    public abstract class ATicketVncSessionEvent : TicketEvent
    {
        protected ATicketVncSessionEvent(Origin origin, Ticket ticket, TicketEventType type)
            : base(origin, ticket, type, false)
        {
        }

        protected ATicketVncSessionEvent() { }
    }
}
