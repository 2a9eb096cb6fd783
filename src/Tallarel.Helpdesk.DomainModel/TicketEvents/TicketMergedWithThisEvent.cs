/*
 * Records on a ticket that another ticket was merged into it, storing the merged ticket's Id,
 * DisplayId and Subject values and the merge reason given.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketMergedWithThisEvent : TicketEvent
    {
        internal TicketMergedWithThisEvent(Origin origin, Ticket ticket, Ticket mergedTicket, string mergeReasonDescription)
            : base(origin, ticket, TicketEventType.MergedWithThis, true)
        {
            MergedTicketId = mergedTicket.Id;
            MergedTicketDisplayId = mergedTicket.DisplayId;
            MergedTicketSubject = mergedTicket.Subject;
            TicketMergedWithThisEvent_MergeReasonDescription = mergeReasonDescription;
        }

        protected TicketMergedWithThisEvent() { }
    }
}
