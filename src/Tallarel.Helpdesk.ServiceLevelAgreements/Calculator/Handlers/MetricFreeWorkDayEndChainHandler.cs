/*
 * Ends a free work day: records its origin, clears the free-day flag, restarts the metric at the
 * handler's time, then passes the metadata down the chain.
 */
using System;

using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    internal class MetricFreeWorkDayEndChainHandler : ChainHandler
    {
        public MetricFreeWorkDayEndChainHandler(DateTime creationDate, FreeWorkDayFinishedOrigin freeWorkDayFinishedOrigin) : base(creationDate)
        {
            TicketMetricEventOrigin = freeWorkDayFinishedOrigin;
        }

        public override void Handle(MetricMetadata metric)
        {
            metric.LastTicketMetricEventOrigin = TicketMetricEventOrigin;
            metric.FreeWorkDaysIsRunning = false;
            metric.StartRunning(CreationDate);

            // The last handler has no successor, so processing stops here.
            if (successor != null)
            {
                successor.Handle(metric);
            }
        }
    }
}
