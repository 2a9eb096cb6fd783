/*
 * Sorts tickets by the requester's full name; unlike most of these orders, the constructor has no
 * default, so callers must always pass a direction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class RequesterOrder : AOrder<Ticket, string>
    {
        public RequesterOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<Ticket, string>> OrderFunc => ticket => ticket.Requester.FullName;
    }
}
