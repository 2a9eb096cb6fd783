/*
 * Contract that takes an event origin and returns a refreshed origin for it.
 */
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public interface ITicketMetricEventOriginRefreshService
    {
        TicketMetricEventOrigin RefreshTicketMetricEventOrigin(TicketMetricEventOrigin eventOrigin);
    }
}
