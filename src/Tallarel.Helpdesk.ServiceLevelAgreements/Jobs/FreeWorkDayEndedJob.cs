/*
 * Builds a TicketMetricStarted event with a FreeWorkDayFinished origin for each open ticket that
 * an active free-work-day metric applies to, and stores them all with one save. Execute times
 * AddMetricEvents and traces the elapsed milliseconds. Tickets are skipped if they were created
 * before the metric, fail its conditions or are not operational. A failure on one ticket is logged
 * and its event dropped, so the rest of the batch still goes through. Each event's running flag is
 * then set by comparing the current summary's origin with the event's origin.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetricEventSourcing;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Jobs
{
    public class FreeWorkDayEndedJob : AdoJob, IExecutable
    {
        private readonly ILogger _logger;
        private readonly IMetricConditionsChecker _metricConditionsChecker;
        private readonly IMetricRepository _metricRepository;
        private readonly ITicketMetricCalculator _ticketMetricCalculator;
        private readonly ITicketMetricEventBuilder _ticketMetricEventBuilder;
        private readonly ITicketMetricEventRepository _ticketMetricEventRepository;
        private readonly ITicketMetricSummaryBuilder _ticketMetricSummaryBuilder;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;

        public FreeWorkDayEndedJob(
            IMetricRepository metricRepository,
            ITicketRepository ticketRepository,
            ITicketMetricEventRepository ticketMetricEventRepository,
            ITicketMetricEventBuilder ticketMetricEventBuilder,
            IMetricConditionsChecker metricConditionsChecker,
            ITicketMetricCalculator ticketMetricCalculator,
            ITicketMetricSummaryBuilder ticketMetricSummaryBuilder,
            IUnitOfWork unitOfWork,
            ILoggerFactory loggerFactory)
        {
            _metricRepository = metricRepository;
            _metricConditionsChecker = metricConditionsChecker;
            _ticketRepository = ticketRepository;
            _ticketMetricCalculator = ticketMetricCalculator;
            _ticketMetricEventRepository = ticketMetricEventRepository;
            _unitOfWork = unitOfWork;
            _ticketMetricSummaryBuilder = ticketMetricSummaryBuilder;
            _logger = loggerFactory.Get("SLA");
            _ticketMetricEventBuilder = ticketMetricEventBuilder;
        }

        /// <summary>
        /// There is no try/catch here, so an exception from AddMetricEvents propagates and the
        /// trace is not written.
        /// </summary>
        public void Execute()
        {
            var sw = Stopwatch.StartNew();
            AddMetricEvents();
            sw.Stop();
            var elapsedMilliseconds = sw.ElapsedMilliseconds;
            var message = $"Adding FreeWorkDayEnded Events, elapsed {elapsedMilliseconds} millisecond";
            _logger.Trace(message);
        }

        /// <summary>
        /// If the summary's origin is a FreeWorkDayStartedOrigin, the event is running only when
        /// that free-day record's Id equals the finished record's Id on the event, meaning the
        /// metric was paused by this same free day. Otherwise the running value the builder took
        /// from the summary is kept. A non-FreeWorkDayFinishedOrigin event origin throws on the
        /// cast, and the caller's catch logs the error and drops the event.
        /// </summary>
        private static bool CheckIfMetricWasStoppedByFreeWorkDay(TicketMetricSummary metricSummary,
            DomainModel.TicketMetricEvents.TicketMetricEvent ticketMetricEvent)
        {
            if (metricSummary.Origin is FreeWorkDayStartedOrigin fw)
                return fw.FreeWorkDayStarted.Id ==
                       ((FreeWorkDayFinishedOrigin) ticketMetricEvent.EventOrigin).FreeWorkDayFinished.Id;
            return ticketMetricEvent.IsRunning;
        }

        private void AddMetricEvents()
        {
            // Only non-archived metrics with UseFreeWorkDays are processed. Closed tickets are
            // excluded, and both lists are loaded fully into memory.
            var metrics = _metricRepository.GetAll().Where(m => !m.ArchiveDate.HasValue && m.UseFreeWorkDays).ToList();
            var tickets = _ticketRepository.GetAll().Where(t => t.Status != TicketStatus.Closed).ToList();
            // The date is read once so every event in this run carries the same creation date.
            var creationEventDate = ScheduledFireTimeUtc;
            var events = new List<DomainModel.TicketMetricEvents.TicketMetricEvent>();

            foreach (var metric in metrics)
            {
                // The query is lazy: the Select, including its try/catch and error logging, runs
                // only when events.AddRange enumerates it below. The ToList pins the creation-date
                // filter to the list of tickets already loaded.
                var metricEvents = tickets.Where(ticket => ticket.CreationDate >= metric.CreationDate).ToList()
                    .Where(ticket => _metricConditionsChecker.AreAllConditionFulfilled(metric, ticket) &&
                                     IsMetricOperational(ticket, metric)).Select(ticket =>
                    {
                        try
                        {
                            // The summary at the fire time gives the metric's current origin and
                            // running state, which are used for WithRunning and for the check at
                            // the end.
                            var currentMetricSummary =
                                _ticketMetricSummaryBuilder.Build(ticket, metric, ScheduledFireTimeUtc);
                            var metricMetaData =
                                _ticketMetricCalculator.CalculateActualTicketMetricMetaData(ticket, metric,
                                    ScheduledFireTimeUtc);
                            // The overrun date is derived from the transgression time computed
                            // just before, counted from the shared event date.
                            var overRunDate = _ticketMetricCalculator.CalculateTicketMetricOverRunDate(
                                ticket,
                                metric,
                                metricMetaData.TransgressionTime,
                                creationEventDate);
                            var metricEvent = _ticketMetricEventBuilder
                                .WithTicket(ticket)
                                .WithMetric(metric)
                                .WithEventCreationDate(creationEventDate)
                                .WithTransgressionTime(metricMetaData.TransgressionTime)
                                .WithOverRunDate(overRunDate)
                                .WithRunning(currentMetricSummary.IsRunning)
                                .WithEventType(TicketMetricEventType.TicketMetricStarted)
                                .WithOriginType(TicketMetricEventOriginType.FreeWorkDayFinished)
                                .BuildEvent();
                            // This overrides the running value set by WithRunning; see
                            // CheckIfMetricWasStoppedByFreeWorkDay.
                            metricEvent.IsRunning = CheckIfMetricWasStoppedByFreeWorkDay(currentMetricSummary, metricEvent);
                            return metricEvent;
                        }
                        catch (System.Exception ex)
                        {
                            _logger.Error(ex,
                                $"Error while adding FreeWorkDayEndedJob event for ticket {ticket.Id} and metric {metric.Id}");
                            // A null return marks a failed ticket, and the Where below removes it.
                            return null;
                        }
                    }).Where(e => e != null);
                events.AddRange(metricEvents);
            }

            // The events of all metrics are added in one call followed by a single save; an
            // exception here propagates out of Execute.
            _ticketMetricEventRepository.AddRange(events.ToArray());
            _unitOfWork.SaveChanges();
        }
    }
}
