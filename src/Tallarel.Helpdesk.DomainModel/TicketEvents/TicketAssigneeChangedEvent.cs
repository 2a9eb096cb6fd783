/*
 * Records an assignee change on a ticket, keeping the previous assignee that the caller passes in.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketAssigneeChangedEvent : TicketEvent
    {
        internal TicketAssigneeChangedEvent(Origin origin, Ticket ticket, User oldAssignee)
            : base(origin, ticket, TicketEventType.AssigneeChanged, true)
        {
            OldAssignee = oldAssignee;
            // This reads the ticket's current assignee, so the event must be built after
            // Ticket.Assignee has been updated; if it is built earlier, the new and old values
            // would match.
            NewAssignee = ticket.Assignee;
        }

        protected TicketAssigneeChangedEvent()
        {
        }
    }
}
