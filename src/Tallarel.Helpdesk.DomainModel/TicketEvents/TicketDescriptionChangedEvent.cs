/*
 * Records a change of a ticket's description, keeping the old text passed in.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketDescriptionChangedEvent : TicketEvent
    {
        internal TicketDescriptionChangedEvent(Origin origin, Ticket ticket, string oldDescription)
            : base(origin, ticket, TicketEventType.DescriptionChanged, true)
        {
            OldDescription = oldDescription;
            // This copies the ticket's current description, so the event must be built after
            // Ticket.Description has been changed.
            NewDescription = ticket.Description;
        }

        protected TicketDescriptionChangedEvent()
        {
        }
    }
}
