/*
 * Sorts tickets by the assignee's full name. The constructor has no default for asc, so every
 * caller must state the direction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketOrdering
{
    public class AssigneeOrder: AOrder<Ticket, String>
    {
        public AssigneeOrder(bool asc)
            : base(asc)
        {
        }

        public override Expression<Func<Ticket, string>> OrderFunc => ticket => ticket.Assignee.FullName;
    }
}
