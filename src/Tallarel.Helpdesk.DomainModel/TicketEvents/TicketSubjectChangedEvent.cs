/*
 * Records a subject change, pairing the given old subject with the ticket's current Subject, so
 * update the ticket first.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketSubjectChangedEvent : TicketEvent
    {
        internal TicketSubjectChangedEvent(Origin origin, Ticket ticket, string oldSubject)
            : base(origin, ticket, TicketEventType.SubjectChanged, true)
        {
            NewSubject = ticket.Subject;
            OldSubject = oldSubject;
        }

        protected TicketSubjectChangedEvent() { }
    }
}
