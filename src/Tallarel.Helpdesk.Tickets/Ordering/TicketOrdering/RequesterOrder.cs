using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketOrdering
{
    /// <summary>
    /// Orders tickets by requester full name. There is no default here, so the direction must
    /// always be given.
    /// </summary>
    public class RequesterOrder: AOrder<Ticket, string>
    {
        public RequesterOrder(bool asc)
            : base(asc)
        {
        }

        public override Expression<Func<Ticket, string>> OrderFunc => ticket => ticket.Requester.FullName;
    }
}
