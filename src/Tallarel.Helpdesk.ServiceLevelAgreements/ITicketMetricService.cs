/*
 * Contract returning the ticket metrics for a given ticket.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public interface ITicketMetricService
    {
        IEnumerable<TicketMetric> GetMetrics(Ticket ticket);
    }
}
