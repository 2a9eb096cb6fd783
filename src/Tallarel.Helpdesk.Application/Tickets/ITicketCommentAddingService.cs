/*
 * Adds one comment event to a given ticket and returns a TicketCommentAddedEvent.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface ITicketCommentAddingService
    {
        TicketCommentAddedEvent AddTicketComment(TicketCommentAddedEvent newTicketComment, Ticket ticket);
    }
}
