/*
 * Provides the shared flow that keeps SLA metric events and scheduled overrun triggers in step
 * with a ticket. Process loads the metrics that apply to the ticket, or takes one given metric,
 * and caches the metrics the ticket already tracks. It then hands each ticket–metric pair to
 * ProcessTicketMetricPair, which skips closed pairs, loads the pair's overrun event into shared
 * state, and routes the pair to AddTriggers or RemoveNotValidTriggers. AddTriggers calculates
 * metadata and an overrun date, calls the BeforeAddingTriggers hook and clears the pair's trigger.
 * It then writes started, overrun, stop or close events, depending on the last running window.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers;
using Tallarel.Helpdesk.ServiceLevelAgreements.Extensions;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Processors
{
    internal abstract class ServiceLevelAgreementProcessor
    {
        private readonly IMetricRepository _metricRepository;
        protected readonly IMetricConditionsChecker _metricConditionsChecker;
        protected readonly IServiceLevelAgreementScheduler _slaScheduler;
        protected readonly ITicketMetricCalculator _ticketMetricCalculator;
        protected readonly ITicketMetricEventBuilder _ticketMetricEventBuilder;
        protected readonly ITicketMetricEventOriginFactory _ticketMetricEventOriginFactory;
        protected readonly ITicketMetricEventRepository _ticketMetricEventRepository;
        protected readonly ITicketMetricEventService _ticketMetricEventService;
        /// <summary>
        /// Assigned at the start of each Process call to the metrics that already have events for
        /// the ticket; only derived classes read it, in their overrides.
        /// </summary>
        protected IList<Metric> actualTicketMetrics;
        /// <summary>
        /// Reloaded for each pair in ProcessTicketMetricPair, so it describes the pair being
        /// processed. Null means no overrun event was found; this drives CalculateOverRunTime,
        /// GetOverRunDate and whether a new overrun event is written.
        /// </summary>
        protected TicketMetricEvent overRunEvent;

        protected ServiceLevelAgreementProcessor(IMetricRepository metricRepository, ITicketMetricEventService ticketMetricEventService, IMetricConditionsChecker metricConditionsChecker, ITicketMetricCalculator ticketMetricCalculator, IServiceLevelAgreementScheduler slaScheduler, ITicketMetricEventRepository ticketMetricEventRepository, ITicketMetricEventBuilder ticketMetricEventBuilder, ITicketMetricEventOriginFactory ticketMetricEventOriginFactory)
        {
            _metricRepository = metricRepository;
            _ticketMetricEventService = ticketMetricEventService;
            _metricConditionsChecker = metricConditionsChecker;
            _ticketMetricCalculator = ticketMetricCalculator;
            _slaScheduler = slaScheduler;
            _ticketMetricEventRepository = ticketMetricEventRepository;
            _ticketMetricEventBuilder = ticketMetricEventBuilder;
            _ticketMetricEventOriginFactory = ticketMetricEventOriginFactory;
        }

        /// <summary>
        /// Read when events are built, so it must be assigned before Process for them to carry the
        /// right origin. ResolveSuspendedMetricEvent also branches on its runtime type.
        /// </summary>
        public TicketMetricEventOrigin CurrentTicketMetricEventOrigin { get; set; }

        public void Process(Ticket ticket)
        {
            // A metric applies when it existed at the ticket's creation and had not been archived
            // by then. Example: a ticket created on day 10 picks up a metric created on day 5 with
            // no archive date or archived on day 12, but not one archived on day 10 or created on
            // day 11.
            var assignedMetrics = _metricRepository.GetAll().Where(m => m.CreationDate <= ticket.CreationDate && (m.ArchiveDate == null || m.ArchiveDate > ticket.CreationDate)).ToList();
            // Assigned once before the loop and not refreshed between pairs.
            actualTicketMetrics = _ticketMetricEventService.GetTicketMetrics(ticket.Id);

            foreach (Metric metric in assignedMetrics)
            {
                ProcessTicketMetricPair(ticket, metric);
            }
        }

        /// <summary>
        /// Handles a single metric without the creation and archive date filter, refreshing
        /// actualTicketMetrics first so that overrides see the current tracked set.
        /// </summary>
        public void Process(Ticket ticket, Metric metric)
        {
            actualTicketMetrics = _ticketMetricEventService.GetTicketMetrics(ticket.Id);

            ProcessTicketMetricPair(ticket, metric);
        }

        protected virtual void AddTriggers(Ticket ticket, Metric metric)
        {
            MetricMetadata data = _ticketMetricCalculator.CalculateActualTicketMetricMetaData(ticket, metric);
            // The overrun date is counted from the current UTC time, using the transgression time
            // taken from the metadata.
            DateTime overRunDate = _ticketMetricCalculator.CalculateTicketMetricOverRunDate(ticket, metric, data.TransgressionTime, SystemTime.UtcNow);
            // The hook runs before the trigger is removed and before any event below is written,
            // so any events it stores are added first in this pass.
            BeforeAddingTriggers(ticket, metric, overRunDate, data);

            // Every pair that reaches this point loses its old trigger; a new one is added only
            // for an open window with a negative transgression time.
            _slaScheduler.RemoveTriggerFromScheduler(ticket, metric);

            // With no running window, the branch below records at most one stop event, depending
            // on the current origin and on working time.
            MetricRunningWindow window = data.MetricRunningWindows.LastOrDefault();
            if (window == null)
            {
                ResolveSuspendedMetricEvent(ticket, metric, data, overRunDate);
                return;
            }

            TimeSpan overRunTime = CalculateOverRunTime(ticket, metric, window);

            if (window.FinishTime == null)
            {
                // The trigger is scheduled only when the transgression time is below zero;
                // otherwise the started event is written without a trigger.
                if (data.TransgressionTime < TimeSpan.Zero)
                {
                    _slaScheduler.AddTriggerToScheduler(overRunDate, ticket, metric);
                }

                TicketMetricEvent started = _ticketMetricEventBuilder
                    .WithTicket(ticket)
                    .WithMetric(metric)
                    .WithTransgressionTime(overRunTime)
                    .WithOverRunDate(overRunDate)
                    .WithOrigin(CurrentTicketMetricEventOrigin)
                    .BuildStartedEvent(data);
                _ticketMetricEventRepository.Add(started);

                // Checking overRunEvent keeps this pass from writing an overrun event when one was
                // already loaded for the pair; a negative window limit also skips it.
                if (window.Limit >= TimeSpan.Zero && overRunEvent == null)
                {
                    TicketMetricEvent overRun = _ticketMetricEventBuilder
                        .WithTicket(ticket)
                        .WithMetric(metric)
                        .WithTransgressionTime(overRunTime)
                        .WithOverRunDate(overRunDate)
                        .WithRunning(true)
                        .WithEventType(TicketMetricEventType.TicketOverRunMetric)
                        .WithOrigin(data.LastTicketMetricEventOrigin)
                        .BuildEvent();
                    _ticketMetricEventRepository.Add(overRun);
                }
            }
            else
            {
                // A finished window records a stop, cancel or close event; metadata status Active
                // is also written as a stop.
                TicketMetricEventType status = GetTicketMetricEventType(data);
                // The overrun date is carried onto this event only when the pair already has an
                // overrun event; otherwise it is null.
                DateTime? metricOverRunDate = GetOverRunDate(overRunDate);

                TicketMetricEvent metricEvent = _ticketMetricEventBuilder
                    .WithTicket(ticket)
                    .WithMetric(metric)
                    .WithTransgressionTime(overRunTime)
                    .WithOverRunDate(metricOverRunDate)
                    .WithRunning(false)
                    .WithEventType(status)
                    .WithOrigin(data.LastTicketMetricEventOrigin)
                    .BuildEvent();
                _ticketMetricEventRepository.Add(metricEvent);
            }
        }

        /// <summary>
        /// Empty by default; a derived class can use it to store events ahead of the ones
        /// AddTriggers writes.
        /// </summary>
        protected virtual void BeforeAddingTriggers(Ticket ticket, Metric metric, DateTime? overRunDate, MetricMetadata data)
        {
        }

        private static TicketMetricEventType GetTicketMetricEventType(MetricMetadata data)
        {
            switch (data.Status)
            {
                case TicketMetricStatus.Stoped:
                    return TicketMetricEventType.TicketMetricStopped;

                case TicketMetricStatus.Canceled:
                    return TicketMetricEventType.TicketMetricCanceled;

                case TicketMetricStatus.Active:
                    return TicketMetricEventType.TicketMetricStopped;

                case TicketMetricStatus.Closed:
                    return TicketMetricEventType.TicketMetricClosed;

                default:
                    // Any status other than the four handled values throws, which stops
                    // AddTriggers before the finished-window event is stored.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static bool IsWorkingWeekDayRunning(Week weekWorkingDays)
        {
            // True when the current UTC time falls inside the working interval of any configured
            // week day.
            return weekWorkingDays.WeekDays.Any(weekDay => weekDay.IsValidDateTimeBetweenWorkDay(SystemTime.UtcNow));
        }

        private TimeSpan CalculateOverRunTime(Ticket ticket, Metric metric, MetricRunningWindow window)
        {
            // Without an existing overrun event, the window's limit is used as it stands. With
            // one, the time is recomputed from the stored overrun date, and .Value requires that
            // date to be set.
            if (overRunEvent == null)
            {
                return window.Limit;
            }

            return _ticketMetricCalculator.CalculateTicketMetricOverRunTime(ticket, metric, overRunEvent.OverRunDate.Value);
        }

        private DateTime? GetOverRunDate(DateTime overRunDate)
        {
            if (overRunEvent == null)
            {
                return null;
            }

            return overRunDate;
        }

        private void ProcessTicketMetricPair(Ticket ticket, Metric metric)
        {
            // Closed pairs are skipped entirely, so neither hook runs and the scheduler is not
            // touched for them.
            if (_ticketMetricEventService.IsTicketMetricClosed(ticket, metric))
            {
                return;
            }

            overRunEvent = _ticketMetricEventService.GetOverRunEvent(ticket, metric);

            // A deleted ticket or unmet conditions send the pair to RemoveNotValidTriggers, which
            // does nothing unless it is overridden.
            if (!ticket.Deleted && _metricConditionsChecker.AreAllConditionFulfilled(metric, ticket))
            {
                AddTriggers(ticket, metric);
            }
            else
            {
                RemoveNotValidTriggers(ticket, metric);
            }
        }

        /// <summary>
        /// The checks run in order, and the first match stores one stop event: a status change to
        /// Suspended, any other status change, a comment being added, a running free work day, then
        /// time outside working hours. If none match, nothing is written.
        /// </summary>
        private void ResolveSuspendedMetricEvent(Ticket ticket, Metric metric, MetricMetadata data, DateTime overRunDate)
        {
            // Each cast yields null unless the current origin has that runtime type; the
            // null-conditional keeps activeSuspendEvent false when the origin is not a status
            // change.
            var ticketStatusChangedOrigin = CurrentTicketMetricEventOrigin as TicketStatusChangedOrigin;
            var ticketCommentAddedOrigin = CurrentTicketMetricEventOrigin as TicketCommentAddedOrigin;
            bool activeSuspendEvent = ticketStatusChangedOrigin?.TicketStatusChangedEvent.NewStatus == TicketStatus.Suspended;

            if (activeSuspendEvent)
            {
                var suspendEvent = new TicketMetricEvent(
                    data.Status == TicketMetricStatus.Active ? TicketMetricEventType.TicketMetricStopped : TicketMetricEventType.TicketMetricStopped,
                    ticket,
                    metric,
                    data.TransgressionTime, overRunDate,
                    false,
                    CurrentTicketMetricEventOrigin);
                _ticketMetricEventRepository.Add(suspendEvent);
                return;
            }

            if (ticketStatusChangedOrigin != null)
            {
                var statusChangedEvent = new TicketMetricEvent(TicketMetricEventType.TicketMetricStopped, ticket, metric, data.TransgressionTime, overRunDate, false, CurrentTicketMetricEventOrigin);
                _ticketMetricEventRepository.Add(statusChangedEvent);
                return;
            }

            if (ticketCommentAddedOrigin != null)
            {
                var suspendEvent = new TicketMetricEvent(TicketMetricEventType.TicketMetricStopped, ticket, metric, data.TransgressionTime, overRunDate, false, CurrentTicketMetricEventOrigin);
                _ticketMetricEventRepository.Add(suspendEvent);
                return;
            }

            // Unlike the branches above, the next two events get an origin type through
            // WithOriginType rather than CurrentTicketMetricEventOrigin.
            if (data.FreeWorkDaysIsRunning)
            {
                var suspendEvent = _ticketMetricEventBuilder
                    .WithTicket(ticket)
                    .WithMetric(metric)
                    .WithTransgressionTime(data.TransgressionTime)
                    .WithOverRunDate(overRunDate)
                    .WithRunning(false)
                    .WithEventType(TicketMetricEventType.TicketMetricStopped)
                    .WithOriginType(TicketMetricEventOriginType.FreeWorkDayStarted)
                    .BuildEvent();
                _ticketMetricEventRepository.Add(suspendEvent);
                return;
            }

            // This applies only to metrics that use working hours, and records a stop when the
            // current time is outside every working day interval.
            if (metric.UseWorkingHours && !IsWorkingWeekDayRunning(metric.WeekWorkingHours))
            {
                var suspendEvent = _ticketMetricEventBuilder
                    .WithTicket(ticket)
                    .WithMetric(metric)
                    .WithTransgressionTime(data.TransgressionTime)
                    .WithOverRunDate(overRunDate)
                    .WithRunning(false)
                    .WithEventType(TicketMetricEventType.TicketMetricStopped)
                    .WithOriginType(TicketMetricEventOriginType.WorkingWeekDayFinished)
                    .BuildEvent();
                _ticketMetricEventRepository.Add(suspendEvent);
            }
        }

        /// <summary>
        /// Empty by default: a pair that stops qualifying keeps its events and scheduled trigger
        /// unless a derived class overrides this.
        /// </summary>
        protected virtual void RemoveNotValidTriggers(Ticket ticket, Metric metric)
        {
        }
    }
}
