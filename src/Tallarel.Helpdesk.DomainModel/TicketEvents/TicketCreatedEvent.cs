/*
 * Records a ticket's creation, timed at the ticket's own CreationDate and keeping the subject it
 * had then.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketCreatedEvent : TicketEvent
    {
        internal TicketCreatedEvent(Origin origin, Ticket ticket)
            : base(origin, ticket, ticket.CreationDate, TicketEventType.Created, true)
        {
            Subject = ticket.Subject;
        }

        protected TicketCreatedEvent() { }
    }
}
