/*
 * Marks a ticket as migrated, carrying no data beyond origin and ticket and passing false to the
 * base.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketMigratedEvent : TicketEvent
    {
        public TicketMigratedEvent(Origin origin, Ticket ticket)
            : base(origin, ticket, TicketEventType.Migrated, false)
        {
        }

        protected TicketMigratedEvent() { }
    }
}
