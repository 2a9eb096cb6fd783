/*
 * Sorts ticket events by the full name of their User, reached through that navigation. Ascending
 * is the default unless false is passed.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketEventOrdering
{
    public class UserFullNameOrder: AOrder<TicketEvent, string>
    {
        public UserFullNameOrder(bool asc = true)
            : base(asc)
        {
        }

        public override Expression<Func<TicketEvent, string>> OrderFunc => ticketEvent => ticketEvent.User.FullName;
    }
}
