using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketOrdering
{
    /// <summary>
    /// Orders tickets by the TicketStatus value, which for an enum sorts by its underlying number
    /// rather than its name.
    /// </summary>
    public class StatusOrder : AOrder<Ticket, TicketStatus>
    {
        public StatusOrder(bool asc = true)
            : base(asc)
        {
        }

        public override Expression<Func<Ticket, TicketStatus>> OrderFunc => ticket => ticket.Status;
    }
}
