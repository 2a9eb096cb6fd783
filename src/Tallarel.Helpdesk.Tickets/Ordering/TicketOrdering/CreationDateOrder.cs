/*
 * Supplies the ticket's creation date as its sort key, passing the ascending flag to the AOrder
 * base; the flag is true unless false is passed.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketOrdering
{
    public class CreationDateOrder: AOrder<Ticket, DateTime>
    {
        public CreationDateOrder(bool asc = true)
            : base(asc)
        {
        }

        public override Expression<Func<Ticket, DateTime>> OrderFunc => ticket => ticket.CreationDate;
    }
}
