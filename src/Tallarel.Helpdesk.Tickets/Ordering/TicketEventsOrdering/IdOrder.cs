/*
 * Supplies each ticket event's Guid Id as the sort key to the AOrder base, ascending unless the
 * constructor receives false.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketEventsOrdering
{
    public class IdOrder : AOrder<TicketEvent, Guid>
    {

        public IdOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<TicketEvent, Guid>> OrderFunc => te => te.Id;
    }
}
