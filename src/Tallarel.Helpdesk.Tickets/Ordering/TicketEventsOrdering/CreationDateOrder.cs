/*
 * Sorts ticket events by creation date: the constructor hands the direction to the AOrder base,
 * ascending by default, and the creation date becomes the sort key.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketEventsOrdering
{
    public class CreationDateOrder : AOrder<TicketEvent, DateTime>
    {
        public CreationDateOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<TicketEvent, DateTime>> OrderFunc => ticketEvent => ticketEvent.CreationDate;
    }
}
