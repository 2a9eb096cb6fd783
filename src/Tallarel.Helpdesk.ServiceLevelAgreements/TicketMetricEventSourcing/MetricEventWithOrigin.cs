/*
 * Pairs a ticket metric event with its origin and a running flag, as a mutable holder visible only
 * inside this assembly.
 */
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetricEventSourcing
{
    internal class MetricEventWithOrigin
    {
        internal TicketMetricEvent Event { get; set; }

        internal TicketMetricEventOrigin EventOrigin { get; set; }

        internal bool IsRunning { get; set; }
    }
}
