/*
 * Chain step that closes the ticket-metric gate, drops the projected breach date, pauses the clock
 * at the event date and passes on to the next handler, if any.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    internal class TicketMetricStopRunningChainHandler : ChainHandler
    {
        public TicketMetricStopRunningChainHandler(DateTime creationDate, TicketMetricEventOrigin eventOrigin)
            : base(creationDate)
        {
            TicketMetricEventOrigin = eventOrigin;
        }

        public override void Handle(MetricMetadata metric)
        {
            metric.LastTicketMetricEventOrigin = TicketMetricEventOrigin;
            metric.TicketMetricIsRunning = false;
            // A paused metric keeps no breach date; a later start sets one only if time remains.
            metric.TransgressionDate = null;
            metric.StopRunning(CreationDate);

            if (successor != null)
            {
                successor.Handle(metric);
            }
        }
    }
}
