/*
 * Sorts tickets by the assignee's full name; unlike the other orders here, the constructor has no
 * default and the direction must be passed.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class AssigneeOrder : AOrder<Ticket, string>
    {
        public AssigneeOrder(bool asc) : base(asc) {}
        public override Expression<Func<Ticket, string>> OrderFunc { get { return ticket => ticket.Assignee.FullName; } }
    }
}
