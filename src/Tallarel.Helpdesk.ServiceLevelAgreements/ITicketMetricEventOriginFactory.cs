/*
 * Creates the origin recorded on ticket metric events, either from a ticket event, from a domain
 * event, or as a null origin.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public interface ITicketMetricEventOriginFactory
    {
        TicketMetricEventOrigin Create(TicketEvent currentProcessingTicketEvent);

        TicketMetricEventOrigin Create(IDomainEvent domainEvent);

        TicketMetricEventOrigin CreateNullOrigin();
    }
}
