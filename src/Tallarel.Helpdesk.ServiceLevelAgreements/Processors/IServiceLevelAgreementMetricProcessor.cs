/*
 * Processor for a whole ticket or for one ticket metric, with a settable current event origin kept
 * on the instance.
 */
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Processors
{
    public interface IServiceLevelAgreementMetricProcessor
    {
        TicketMetricEventOrigin CurrentTicketMetricEventOrigin { get; set; }

        void Process(Ticket ticket);

        void Process(Ticket ticket, Metric metric);
    }
}
