/*
 * Chain step that opens the metric gate, records the origin, tries to start the clock at the event
 * date and passes on to the next handler, if any.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    internal class MetricStartRunningChainHandler : ChainHandler
    {
        public MetricStartRunningChainHandler(DateTime creationDate, TicketMetricEventOrigin ticketMetricEventOrigin)
            : base(creationDate)
        {
            TicketMetricEventOrigin = ticketMetricEventOrigin;
        }

        public override void Handle(MetricMetadata metric)
        {
            metric.LastTicketMetricEventOrigin = TicketMetricEventOrigin;
            // Set before StartRunning, which returns early while this gate is closed.
            metric.MetricIsRunning = true;
            metric.StartRunning(CreationDate);
            if (successor != null)
            {
                successor.Handle(metric);
            }
        }
    }
}
