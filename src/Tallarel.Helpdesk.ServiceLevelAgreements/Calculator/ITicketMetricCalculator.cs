/*
 * Contract for computing a ticket metric's state and its overrun date or time.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator
{
    public interface ITicketMetricCalculator
    {
        /// <summary>
        /// Builds the metric data.
        /// </summary>
        /// <param name="ticket">The ticket.</param>
        /// <param name="metric">The metric.</param>
        MetricMetadata CalculateActualTicketMetricMetaData(Ticket ticket, Metric metric, DateTime? now = null);

        /// <summary>
        /// One method maps an overrun time to a date; the other maps a date back to a time.
        /// </summary>
        DateTime CalculateTicketMetricOverRunDate(Ticket ticket, Metric metric, TimeSpan overRunTime, DateTime date);

        TimeSpan CalculateTicketMetricOverRunTime(Ticket ticket, Metric metric, DateTime overRunDate);
    }
}
