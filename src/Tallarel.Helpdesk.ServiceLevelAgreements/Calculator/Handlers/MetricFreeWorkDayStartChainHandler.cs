/*
 * Chain step for a free work day starting: records the origin, pauses the metric clock at the
 * event date and hands the metadata to the next handler, if any.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    internal class MetricFreeWorkDayStartChainHandler : ChainHandler
    {
        public MetricFreeWorkDayStartChainHandler(DateTime creationDate, FreeWorkDayStartedOrigin freeWorkDayStartedOrigin)
            : base(creationDate)
        {
            TicketMetricEventOrigin = freeWorkDayStartedOrigin;
        }

        public override void Handle(MetricMetadata metric)
        {
            metric.LastTicketMetricEventOrigin = TicketMetricEventOrigin;
            // Keeps later StartRunning calls blocked until this flag is cleared.
            metric.FreeWorkDaysIsRunning = true;
            metric.StopRunning(CreationDate);
            if (successor != null)
            {
                successor.Handle(metric);
            }
        }
    }
}
