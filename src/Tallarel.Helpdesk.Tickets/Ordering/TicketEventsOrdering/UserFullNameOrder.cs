/*
 * Sorts ticket events by the full name of each event's User, read through that navigation in the
 * key expression, ascending unless the constructor receives false.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketEventsOrdering
{
    public class UserFullNameOrder : AOrder<TicketEvent, string>
    {
        public UserFullNameOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<TicketEvent, string>> OrderFunc => ticketEvent => ticketEvent.User.FullName;
    }
}
