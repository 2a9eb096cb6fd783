/*
 * Chain step for the end of a work day: closes the working-hours gate, records the origin, pauses
 * the clock at the event date and passes on to the next handler, if any.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    internal class MetricWorkingHoursEndChainHandler : ChainHandler
    {
        public MetricWorkingHoursEndChainHandler(DateTime creationDate, WeekWorkDayFinishedOrigin weekWorkDayFinishedOrigin)
            : base(creationDate)
        {
            TicketMetricEventOrigin = weekWorkDayFinishedOrigin;
        }

        public override void Handle(MetricMetadata metric)
        {
            metric.LastTicketMetricEventOrigin = TicketMetricEventOrigin;
            // Keeps later starts blocked until the next work day.
            metric.WorkingHoursIsRunning = false;
            metric.StopRunning(CreationDate);
            if (successor != null)
            {
                successor.Handle(metric);
            }
        }
    }
}
