using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketOrdering
{
    /// <summary>
    /// Orders tickets by their priority's Order value rather than its name, so the ranking follows
    /// that number.
    /// </summary>
    public class PriorityOrder: AOrder<Ticket, int>
    {
        public PriorityOrder(bool asc = true)
            : base(asc)
        {
        }

        public override Expression<Func<Ticket, int>> OrderFunc => ticket => ticket.Priority.Order;
    }
}
