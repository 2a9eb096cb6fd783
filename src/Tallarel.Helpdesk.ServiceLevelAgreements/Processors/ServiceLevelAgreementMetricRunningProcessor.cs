/*
 * Narrows trigger creation to metrics that are still live on a ticket. The inherited processing
 * runs unchanged, except that the AddTriggers step is filtered before it hands over to the base
 * implementation. The check reads the inherited actualTicketMetrics collection, so the result
 * depends on what that collection holds when AddTriggers runs.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Processors
{
    /// <summary>
    /// Differs from its base class only in the AddTriggers override.
    /// </summary>
    internal class ServiceLevelAgreementMetricRunningProcessor : ServiceLevelAgreementProcessor, IServiceLevelAgreementMetricRunningProcessor
    {
        /// <summary>
        /// Passes every dependency unchanged to the base class and keeps no state of its own.
        /// </summary>
        public ServiceLevelAgreementMetricRunningProcessor(
            IMetricRepository metricRepository,
            ITicketMetricEventService ticketMetricEventService,
            IMetricConditionsChecker metricConditionsChecker,
            ITicketMetricCalculator ticketMetricCalculator,
            IServiceLevelAgreementScheduler slaScheduler,
            ITicketMetricEventRepository ticketMetricEventRepository,
            ITicketMetricEventBuilder ticketMetricEventBuilder,
            ITicketMetricEventOriginFactory ticketMetricEventOriginFactory)
            : base(
                metricRepository,
                ticketMetricEventService,
                metricConditionsChecker,
                ticketMetricCalculator,
                slaScheduler,
                ticketMetricEventRepository,
                ticketMetricEventBuilder,
                ticketMetricEventOriginFactory)
        { }

        protected override void AddTriggers(Ticket ticket, Metric metric)
        {
            //Add trigger only for a metric that is already among the ticket's metrics and has no "disabling" event for the ticket
            var skipMetric =
                !actualTicketMetrics.Any(m => m.Id == metric.Id)
                || ticket.MetricEvents
                    .Where(tme => tme.Metric.Id == metric.Id)
                    .Any(tme => tme.Type == TicketMetricEventType.TicketMetricCanceled);

            // A single canceled event for this metric is enough to skip it, however many newer
            // events follow.
            if (!skipMetric)
            {
                base.AddTriggers(ticket, metric);
            }
        }
    }
}
