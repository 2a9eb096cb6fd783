/*
 * Supplies each ticket's Guid Id as the sort key to the AOrder base, ascending unless the
 * constructor receives false.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class IdOrder : AOrder<Ticket, Guid>
    {

        public IdOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<Ticket, Guid>> OrderFunc => ticket => ticket.Id;
    }
}
