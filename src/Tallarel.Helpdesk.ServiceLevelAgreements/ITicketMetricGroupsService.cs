/*
 * Contract returning a ticket's metric groups as an ordered list.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public interface ITicketMetricGroupsService
    {
        IList<TicketMetricGroup> GetOrderedTicketMetricGroups(Ticket ticket);
    }
}
