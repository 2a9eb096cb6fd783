/*
 * Sorts tickets by display id, ascending by default; TicketOrdering uses the parameterless form as
 * its fallback when no sort is requested.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class DisplayIdOrder: AOrder<Ticket, int>
    {
        public DisplayIdOrder(bool asc = true) : base(asc) { }
        public override Expression<Func<Ticket, int>> OrderFunc { get { return ticket => ticket.DisplayId; } }
    }
}
