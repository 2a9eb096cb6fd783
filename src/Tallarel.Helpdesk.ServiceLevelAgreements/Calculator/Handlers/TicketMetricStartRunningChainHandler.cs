/*
 * Chain step that opens the ticket-metric gate, records the origin, tries to start the clock at
 * the event date and passes on to the next handler, if any.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    internal class TicketMetricStartRunningChainHandler : ChainHandler
    {
        public TicketMetricStartRunningChainHandler(DateTime creationDate, TicketMetricEventOrigin eventOrigin)
            : base(creationDate)
        {
            TicketMetricEventOrigin = eventOrigin;
        }

        public override void Handle(MetricMetadata metric)
        {
            metric.LastTicketMetricEventOrigin = TicketMetricEventOrigin;
            // Set first, because StartRunning only starts when every gate is open.
            metric.TicketMetricIsRunning = true;
            

            metric.StartRunning(CreationDate);
            if (successor != null)
            {
                successor.Handle(metric);
            }
        }
    }
}
