/*
 * Exposes a metric event, its origin and a running flag to callers, while only code in this
 * assembly can set them.
 */
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetricEventSourcing
{
    public class TicketMetricSummary
    {
        public TicketMetricEvent Event { get; internal set; }

        public bool IsRunning { get; internal set; }

        public TicketMetricEventOrigin Origin { get; internal set; }
    }
}
