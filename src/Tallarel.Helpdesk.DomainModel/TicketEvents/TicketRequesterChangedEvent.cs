/*
 * Records a requester change with the caller's old requester and the ticket's current Requester,
 * so the ticket must be updated before the event is created.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketRequesterChangedEvent : TicketEvent
    {
        internal TicketRequesterChangedEvent(Origin origin, Ticket ticket, User oldRequester)
            : base(origin, ticket, TicketEventType.RequesterChanged, true)
        {
            NewRequester = ticket.Requester;
            OldRequester = oldRequester;
        }

        protected TicketRequesterChangedEvent() { }
    }
}
