/*
 * Same shape as the metric processor: processes a whole ticket or one ticket metric, with a
 * settable current event origin on the instance.
 */
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Processors
{
    public interface IServiceLevelAgreementMetricRunningProcessor
    {
        TicketMetricEventOrigin CurrentTicketMetricEventOrigin { get; set; }

        void Process(Ticket ticket);

        void Process(Ticket ticket, Metric metric);
    }
}
