/*
 * Records a stopped event with the free-work-day-started origin for each open ticket under each
 * unarchived metric that uses free work days. For each metric it keeps tickets created at or after
 * the metric, whose conditions are fulfilled and for which the metric is operational. It then
 * calculates their transgression time and overrun date at the scheduled fire time. Events from
 * every metric are gathered into one list and added in a single call, and Execute wraps the run
 * with timing and a trace log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Jobs
{
    /// <summary>
    /// Records, for every active metric that uses free work days, a stopped start event for each
    /// open ticket the metric applies to.
    /// </summary>
    public class FreeWorkDayStartedJob : AdoJob, IExecutable
    {
        /// <summary>
        /// Created in the constructor under the "SLA" name and used for the timing trace and for
        /// per-ticket errors.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IMetricConditionsChecker _metricConditionsChecker;
        private readonly IMetricRepository _metricRepository;
        private readonly ITicketMetricCalculator _ticketMetricCalculator;
        private readonly ITicketMetricEventBuilder _ticketMetricEventBuilder;
        private readonly ITicketMetricEventRepository _ticketMetricEventRepository;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Only stores its dependencies; all the work happens in Execute.
        /// </summary>
        public FreeWorkDayStartedJob(
            IMetricRepository metricRepository,
            ITicketRepository ticketRepository,
            ITicketMetricEventRepository ticketMetricEventRepository,
            ITicketMetricEventBuilder ticketMetricEventBuilder,
            IMetricConditionsChecker metricConditionsChecker,
            ITicketMetricCalculator ticketMetricCalculator,
            IUnitOfWork unitOfWork,
            ILoggerFactory loggerFactory)
        {
            _metricRepository = metricRepository;
            _metricConditionsChecker = metricConditionsChecker;
            _ticketRepository = ticketRepository;
            _ticketMetricCalculator = ticketMetricCalculator;
            _ticketMetricEventRepository = ticketMetricEventRepository;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get("SLA");
            _ticketMetricEventBuilder = ticketMetricEventBuilder;
        }

        /// <summary>
        /// Unlike the working-day job, this one neither reschedules itself nor catches exceptions
        /// from adding events.
        /// </summary>
        public void Execute()
        {
            // Times AddMetricEvents including its save; with no finally block, an exception skips
            // the trace line.
            var stopwatch = Stopwatch.StartNew();
            AddMetricEvents();
            stopwatch.Stop();
            
            var elapsed = stopwatch.ElapsedMilliseconds;
            var message = string.Format("Adding FreeWorkDayEnded Events, elapsed {0} millisecond", elapsed);
            _logger.Trace(message);
        }

        private void AddMetricEvents()
        {
            // Archived metrics are skipped entirely, so no archive-date bound on tickets is needed
            // below.
            var metrics = _metricRepository.GetAll()
                .Where(m => m.UseFreeWorkDays)
                .Where(m=> !m.ArchiveDate.HasValue)
                .ToList();

            // Tickets are loaded once and filtered in memory per metric instead of querying per
            // metric.
            var tickets = _ticketRepository.GetAll()
                    .Where(t => !t.Deleted)
                    .ToList();
            
            // Every event in the run uses the scheduled fire time as its creation date and as the
            // calculator's reference moment, so all tickets are measured at one instant even when
            // the job starts late.
            var startEventDate = ScheduledFireTimeUtc;
            var ticketMetricEvents = new List<TicketMetricEvent>();
            foreach (var metric in metrics)
            {
                // The creation bound is inclusive, so a ticket created exactly when the metric was
                // created counts. The ToList before Select runs every condition check before any
                // event is built.
                var metricsEvents = tickets
                    .Where(ticket => ticket.CreationDate >= metric.CreationDate)
                    .Where(ticket => _metricConditionsChecker.AreAllConditionFulfilled(metric, ticket) 
                                   && IsMetricOperational(ticket, metric))
                    .ToList()
                    .Select(ticket =>
                    {
                        // The try covers only calculation and building; errors from the repository
                        // queries above are not caught here.
                        try
                        {
                            // The overrun date is derived from the transgression time returned by
                            // this call, so the two calculator calls must stay in this order.
                            var data = _ticketMetricCalculator.CalculateActualTicketMetricMetaData(ticket, metric, startEventDate);
                            var overRunDate = _ticketMetricCalculator.CalculateTicketMetricOverRunDate(ticket, metric, data.TransgressionTime, startEventDate);

                            // One builder instance is reused for every ticket, and each chain sets
                            // ticket, metric, dates, running flag, type and origin again before
                            // BuildEvent.
                            return _ticketMetricEventBuilder
                                .WithTicket(ticket)
                                .WithMetric(metric)
                                .WithEventCreationDate(startEventDate)
                                .WithTransgressionTime(data.TransgressionTime)
                                .WithOverRunDate(overRunDate)
                                .WithRunning(false)
                                .WithEventType(TicketMetricEventType.TicketMetricStopped)
                                .WithOriginType(TicketMetricEventOriginType.FreeWorkDayStarted)
                                .BuildEvent();
                        }
                        catch (Exception e)
                        {
                            // The log entry names both ids so the skipped ticket and metric pair
                            // can be traced.
                            _logger.Error(e,
                                string.Format("Error while adding FreeWorkDayStartedJob event for ticket {0} and metric {1}",
                                            ticket.Id, metric.Id));
                            // A failing ticket is logged and skipped; the other tickets and
                            // metrics still get their events.
                            return null;
                        }
                    })
                    .Where(e => e != null)
                    .ToList();

                // A ticket matched by two metrics gets one event for each, since events are kept
                // per metric rather than per ticket.
                ticketMetricEvents.AddRange(metricsEvents);
            }

            // All metrics' events are saved together at the end, so an exception before this point
            // saves none of them.
            _ticketMetricEventRepository.AddRange(ticketMetricEvents.ToArray());
            // One save commits the events for every metric; if it fails, none are stored.
            _unitOfWork.SaveChanges();
        }
    }
}
