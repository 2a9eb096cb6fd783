/*
 * Sorts tickets by the numeric Order of their Priority rather than by any name, ascending unless
 * the constructor receives false.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class PriorityOrder : AOrder<Ticket, int>
    {
        public PriorityOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<Ticket, int>> OrderFunc => ticket => ticket.Priority.Order;
    }
}
