/*
 * Supplies the ticket event's creation date as its sort key, passing the ascending flag to the
 * AOrder base; the flag is true unless false is passed.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketEventOrdering
{
    public class CreationDateOrder: AOrder<TicketEvent, DateTime>
    {
        public CreationDateOrder(bool asc = true)
            : base(asc)
        {
        }

        public override Expression<Func<TicketEvent, DateTime>> OrderFunc => ticketEvent => ticketEvent.CreationDate;
    }
}
