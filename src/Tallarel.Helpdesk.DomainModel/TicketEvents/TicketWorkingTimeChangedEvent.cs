/*
 * Records a working-time change as integers, pairing the caller's old value with the ticket's
 * current WorkingTime, so update the ticket first.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketWorkingTimeChangedEvent : TicketEvent
    {
        internal TicketWorkingTimeChangedEvent(Origin origin, Ticket ticket, int oldWorkingTime)
            : base(origin, ticket, TicketEventType.WorkingTimeChanged, false)
        {
            NewWorkingTime = ticket.WorkingTime;
            OldWorkingTime = oldWorkingTime;
        }

        protected TicketWorkingTimeChangedEvent() { }
    }
}
