/*
 * Records on one ticket that it was merged with another, storing that ticket's Id, DisplayId and
 * Subject values instead of a reference, plus the caller-supplied related status change event id
 * and merge reason.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketMergedWithAnotherEvent : TicketEvent
    {
        internal TicketMergedWithAnotherEvent(Origin origin, Ticket ticket, Ticket anotherTicket, Guid relatedStatusChangeEventId, string mergeReasonDescription)
            : base(origin, ticket, TicketEventType.MergedWithAnother, true)
        {
            AnotherTicketId = anotherTicket.Id;
            AnotherTicketDisplayId = anotherTicket.DisplayId;
            AnotherTicketSubject = anotherTicket.Subject;
            RelatedStatusChangeEventId = relatedStatusChangeEventId;
            TicketMergedWithAnotherEvent_MergeReasonDescription = mergeReasonDescription;
        }

        protected TicketMergedWithAnotherEvent() { }
    }
}
