/*
 * Ticket filter whose expression is always true, so applying it on its own lets every ticket
 * through.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.Filters
{
    public class AllTicketsFilter : IFilter<Ticket>
    {
        public Expression<Func<Ticket, bool>> Filter => t => true;
    }
}
