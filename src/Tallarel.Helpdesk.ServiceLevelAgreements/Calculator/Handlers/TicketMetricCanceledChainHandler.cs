/*
 * Chain step for a canceled metric: closes the ticket-metric gate, pauses the clock at the event
 * date, marks the status Canceled and passes on to the next handler, if any.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    internal class TicketMetricCanceledChainHandler : ChainHandler
    {
        public TicketMetricCanceledChainHandler(DateTime creationDate, TicketMetricEventOrigin eventOrigin) :
            base(creationDate)
        {
            TicketMetricEventOrigin = eventOrigin;
        }

        public override void Handle(MetricMetadata metric)
        {
            metric.LastTicketMetricEventOrigin = TicketMetricEventOrigin;
            // Later start events cannot restart the clock until this gate is opened again.
            metric.TicketMetricIsRunning = false;
            metric.StopRunning(CreationDate);
            metric.Status = TicketMetricStatus.Canceled;

            if (successor != null)
            {
                successor.Handle(metric);
            }
        }
    }
}
