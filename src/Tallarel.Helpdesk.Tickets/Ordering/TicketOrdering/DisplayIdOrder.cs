/*
 * Sorts tickets by their integer DisplayId. Ascending is the default, which is also the fallback
 * that TicketOrdering returns when no column is set.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketOrdering
{
    public class DisplayIdOrder : AOrder<Ticket, int>
    {
        public DisplayIdOrder(bool asc = true)
            : base(asc)
        {
        }

        public override Expression<Func<Ticket, int>> OrderFunc => ticket => ticket.DisplayId;
    }
}
