/*
 * Extends the shared SLA processing so that a metric is started only once per ticket and is
 * canceled when it stops applying. When the base processor decides a ticket–metric pair qualifies,
 * the AddTriggers override lets through only metrics that have no events yet. The
 * BeforeAddingTriggers hook then stores an entered event before the base writes its started and
 * overrun events. When the pair no longer qualifies, one canceled event is stored for a metric the
 * ticket already tracks, and the scheduled trigger is removed.
 */
using System;
using System.Linq;

using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Metrics;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Processors
{
    internal class ServiceLevelAgreementMetricProcessor : ServiceLevelAgreementProcessor, IServiceLevelAgreementMetricProcessor
    {
        public ServiceLevelAgreementMetricProcessor(IMetricConditionsChecker metricConditionsChecker, IMetricRepository metricRepository, ITicketMetricEventRepository ticketMetricEventRepository, ITicketMetricCalculator ticketMetricCalculator, IServiceLevelAgreementScheduler slaScheduler, ITicketMetricEventService ticketMetricEventService, ITicketMetricEventBuilder ticketMetricEventBuilder, ITicketMetricEventOriginFactory ticketMetricEventOriginFactory) : base(metricRepository, ticketMetricEventService, metricConditionsChecker, ticketMetricCalculator, slaScheduler, ticketMetricEventRepository, ticketMetricEventBuilder, ticketMetricEventOriginFactory)
        {
        }

        protected override void AddTriggers(Ticket ticket, Metric metric)
        {
            // actualTicketMetrics is filled by the base Process methods before any pair is
            // handled. A metric listed there already has events for this ticket, so no second set
            // of entered, started or overrun events is written. Example: if a ticket already
            // tracks metric 7 and is reprocessed, only metrics other than 7 go on to
            // base.AddTriggers.
            if (actualTicketMetrics.Any(m => m.Id == metric.Id))
            {
                return;
            }

            base.AddTriggers(ticket, metric);
        }

        protected override void BeforeAddingTriggers(Ticket ticket, Metric metric, DateTime? overRunDate, MetricMetadata data)
        {
            // The base AddTriggers always passes a non-null date here, so .Value holds. When the
            // pair already has an overrun event, the transgression time is recomputed against that
            // date; otherwise the calculator's current value is kept.
            TimeSpan transgressionTime = overRunEvent != null
                ? _ticketMetricCalculator.CalculateTicketMetricOverRunTime(ticket, metric, overRunDate.Value)
                : data.TransgressionTime;

            var ticketMetricEvent = _ticketMetricEventBuilder
                .WithTicket(ticket)
                .WithMetric(metric)
                .WithTransgressionTime(transgressionTime)
                .WithOverRunDate(overRunDate)
                .WithRunning(false)
                .WithEventType(TicketMetricEventType.TicketMetricEntered)
                .WithOrigin(CurrentTicketMetricEventOrigin)
                .BuildEvent();
            // The entered event goes into the repository before the base AddTriggers writes its
            // started event.
            _ticketMetricEventRepository.Add(ticketMetricEvent);
        }

        protected override void RemoveNotValidTriggers(Ticket ticket, Metric metric)
        {
            Metric actualMetric = actualTicketMetrics.SingleOrDefault(m => m.Id == metric.Id);
            if (actualMetric != null)
            {
                // Only an existing canceled event for this metric is looked for, so repeated
                // invalid passes do not add another one.
                bool isSuspendEventAdded = ticket.MetricEvents
                    .Where(tme => tme.Metric.Id == actualMetric.Id)
                    .Any(e => e.Type == TicketMetricEventType.TicketMetricCanceled);

                if (!isSuspendEventAdded)
                {
                    MetricMetadata actualMetricMetaData = _ticketMetricCalculator.CalculateActualTicketMetricMetaData(ticket, metric);
                    DateTime? overRunDate = overRunEvent?.OverRunDate;

                    TicketMetricEvent suspendEvent = _ticketMetricEventBuilder
                        .WithTicket(ticket)
                        .WithMetric(metric)
                        .WithTransgressionTime(actualMetricMetaData.TransgressionTime)
                        .WithOverRunDate(overRunDate)
                        .WithRunning(false)
                        .WithEventType(TicketMetricEventType.TicketMetricCanceled)
                        .WithOrigin(CurrentTicketMetricEventOrigin)
                        .BuildEvent();
                    _ticketMetricEventRepository.Add(suspendEvent);
                }
            }

            // This runs whether or not the metric was tracked, so the trigger is cleared even for
            // a metric that never produced events.
            _slaScheduler.RemoveTriggerFromScheduler(ticket, metric);
        }
    }
}
