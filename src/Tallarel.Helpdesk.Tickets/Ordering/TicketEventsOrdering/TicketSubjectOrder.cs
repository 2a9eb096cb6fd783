/*
 * Sorts ticket events by the subject of the ticket each event belongs to, reaching through the
 * event's Ticket navigation in the key expression, ascending unless false is passed.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketEventsOrdering
{
    public class TicketSubjectOrder : AOrder<TicketEvent, string>
    {
        public TicketSubjectOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<TicketEvent, string>> OrderFunc => ticketEvent => ticketEvent.Ticket.Subject;
    }
}
