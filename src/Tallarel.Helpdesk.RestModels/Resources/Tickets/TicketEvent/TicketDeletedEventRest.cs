/*
 * Holds the REST shape of a ticket-deleted event; it adds nothing beyond the fixed event type.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketDeletedEventRest : TicketEventRest
    {
        public TicketDeletedEventRest() : base(TicketEventType.TicketDeleted) { }
    }
}
