/*
 * Records a category change; the new category is read from the ticket, so the ticket must already
 * hold it when the event is built.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketCategoryChangedEvent : TicketEvent
    {
        internal TicketCategoryChangedEvent(Origin origin, Ticket ticket, Category oldCategory)
            : base(origin, ticket, TicketEventType.CategoryChanged, true)
        {
            OldCategory = oldCategory;
            NewCategory = ticket.Category;
        }

        protected TicketCategoryChangedEvent() { }
    }
}
