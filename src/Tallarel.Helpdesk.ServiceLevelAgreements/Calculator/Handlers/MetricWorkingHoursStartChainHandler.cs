/*
 * Chain step for a work day starting: opens the working-hours gate, records the origin, tries to
 * start the clock at the event date and passes on to the next handler, if any.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    internal class MetricWorkingHoursStartChainHandler : ChainHandler
    {
        public MetricWorkingHoursStartChainHandler(DateTime creationDate, WeekWorkDayStartedOrigin weekWorkDayStartedOrigin)
            : base(creationDate)
        {
            TicketMetricEventOrigin = weekWorkDayStartedOrigin;
        }

        public override void Handle(MetricMetadata metric)
        {
            metric.LastTicketMetricEventOrigin = TicketMetricEventOrigin;
            // Must come before StartRunning, which checks this flag.
            metric.WorkingHoursIsRunning = true;
            metric.StartRunning(CreationDate);
            if (successor != null)
            {
                successor.Handle(metric);
            }
        }
    }
}
