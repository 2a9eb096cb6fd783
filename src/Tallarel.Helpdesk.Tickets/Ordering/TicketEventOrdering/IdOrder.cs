/*
 * Supplies the ticket event's Guid Id as its sort key, passing the ascending flag to the AOrder
 * base; the flag is true unless false is passed.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketEventOrdering
{
    public class IdOrder: AOrder<TicketEvent, Guid>
    {
        public IdOrder(bool asc = true)
            : base(asc)
        {
        }

        // ReSharper disable once ConvertClosureToMethodGroup
        public override Expression<Func<TicketEvent, Guid>> OrderFunc => te => te.Id;
    }
}
