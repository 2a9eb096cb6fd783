/*
 * Contract for building a ticket filter whose result depends on the User passed in.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketVisibilityConditions
{
    public interface ITicketVisibilityLimitationFilterBuilder
    {
        IFilter<Ticket> BuildFilter(User currentUser);
    }
}
