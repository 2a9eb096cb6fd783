/*
 * Sorts ticket events by the subject of their parent ticket, reached through the Ticket
 * navigation. Ascending is the default unless false is passed.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketEventOrdering
{
    public class TicketSubjectOrder: AOrder<TicketEvent, string>
    {
        public TicketSubjectOrder(bool asc = true)
            : base(asc)
        {
        }

        public override Expression<Func<TicketEvent, string>> OrderFunc => ticketEvent => ticketEvent.Ticket.Subject;
    }
}
