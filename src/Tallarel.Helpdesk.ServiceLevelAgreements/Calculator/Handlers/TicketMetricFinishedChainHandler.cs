/*
 * Chain step for a finished metric: closes the ticket-metric gate, pauses the clock at the event
 * date, marks the status Closed and passes on to the next handler, if any.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    internal class TicketMetricFinishedChainHandler : ChainHandler
    {
        public TicketMetricFinishedChainHandler(DateTime creationDate, TicketMetricEventOrigin eventOrigin) :
            base(creationDate)
        {
            TicketMetricEventOrigin = eventOrigin;
        }

        public override void Handle(MetricMetadata metric)
        {
            metric.LastTicketMetricEventOrigin = TicketMetricEventOrigin;
            metric.TicketMetricIsRunning = false;
            metric.StopRunning(CreationDate);
            // The span is closed through StopRunning, so it gets a finish time, unlike with
            // MetricMetadata.Finished.
            metric.Status = TicketMetricStatus.Closed;

            if (successor != null)
            {
                successor.Handle(metric);
            }
        }
    }
}
