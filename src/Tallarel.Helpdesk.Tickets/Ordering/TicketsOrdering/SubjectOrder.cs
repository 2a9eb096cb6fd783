/*
 * Sorts tickets by their subject text and passes the chosen direction to the AOrder base; the
 * direction is ascending when the argument is omitted.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class SubjectOrder : AOrder<Ticket, string>
    {
        public SubjectOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<Ticket, string>> OrderFunc => ticket => ticket.Subject;
    }
}
