/*
 * Guid-keyed store of ticket metric events with single add, read-all, and a batch AddRange over an
 * array.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public interface ITicketMetricEventRepository : IAddingRepository<Guid, TicketMetricEvent>, IReadingAllRepository<Guid, TicketMetricEvent>
    {
        void AddRange(TicketMetricEvent[] events);
    }
}
