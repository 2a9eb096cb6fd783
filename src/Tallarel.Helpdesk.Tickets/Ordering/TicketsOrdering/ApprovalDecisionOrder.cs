/*
 * Sorts tickets by their approval decision result cast to int, with tickets that have no result
 * mapped to -1 so they come first when ascending.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class ApprovalDecisionOrder : AOrder<Ticket, int>
    {
        public ApprovalDecisionOrder(bool asc = true) : base(asc) {}
        public override Expression<Func<Ticket, int>> OrderFunc { get { return ticket => (int?)ticket.ApprovalDecisionResult ?? -1; } }
    }
}
