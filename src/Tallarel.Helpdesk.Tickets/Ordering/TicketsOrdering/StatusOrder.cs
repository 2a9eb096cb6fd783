using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class StatusOrder : AOrder<Ticket, int>
    {
        public StatusOrder(bool asc = true) : base(asc)
        {
        }

        /// <summary>
        /// Maps Solved, WaitingForResponse, Suspended and Closed to ranks 3 to 6; every other status keeps its
        /// numeric value, so the rank of a new status depends on its enum number.
        /// </summary>
        public override Expression<Func<Ticket, int>> OrderFunc =>
            ticket =>
                ticket.Status == TicketStatus.Closed ? 6 :
                ticket.Status == TicketStatus.Suspended ? 5 :
                ticket.Status == TicketStatus.WaitingForResponse ? 4 :
                ticket.Status == TicketStatus.Solved ? 3 :
                (int) ticket.Status;
    }
}
