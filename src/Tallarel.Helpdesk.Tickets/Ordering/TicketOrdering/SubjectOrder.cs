using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketOrdering
{
    /// <summary>
    /// Orders tickets by subject text; ascending unless false is passed to the constructor.
    /// </summary>
    public class SubjectOrder : AOrder<Ticket, string>
    {
        public SubjectOrder(bool asc = true)
            : base(asc)
        {
        }

        public override Expression<Func<Ticket, string>> OrderFunc => ticket => ticket.Subject;
    }
}
