/*
 * Sorts tickets by creation date; the ascending flag defaults to true and goes to AOrder together
 * with the key expression below.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class CreationDateOrder : AOrder<Ticket, DateTime>
    {
        public CreationDateOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<Ticket, DateTime>> OrderFunc => ticket => ticket.CreationDate;
    }
}
