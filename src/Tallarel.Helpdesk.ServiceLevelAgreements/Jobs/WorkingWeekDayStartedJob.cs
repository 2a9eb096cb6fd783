/*
 * A scheduled job runs when a working week day starts for one metric: it adds a metric-started
 * event for each qualifying ticket and then asks the event bus to schedule its next run. Execute
 * runs AddMetricEvents, passes the result to RescheduleJob and times the run for a trace log.
 * AddMetricEvents filters the tickets in the metric's lifetime by the metric's conditions and
 * operational state, builds one event per ticket as of the fire time and saves them in one batch.
 * Its result tells RescheduleJob whether any ticket was in range, which decides whether an
 * archived metric keeps being rescheduled.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Tallarel.Core.App.Images;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetricEventSourcing;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.DomainCore.Repository;
using Castle.MicroKernel.Registration;
using Tallarel.HelpDesk.Domain;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Jobs
{
    public class WorkingWeekDayStartedJob : WeekJob, IExecutable
    {
        private readonly ILogger _logger;
        private readonly IMetricConditionsChecker _metricConditionsChecker;
        private readonly IMetricRepository _metricRepository;
        private readonly IEventBus _eventBus;
        private readonly ITicketMetricCalculator _ticketMetricCalculator;
        private readonly ITicketMetricEventBuilder _ticketMetricEventBuilder;
        private readonly ITicketMetricEventRepository _ticketMetricEventRepository;
        private readonly ITicketMetricSummaryBuilder _ticketMetricSummaryBuilder;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;

        public WorkingWeekDayStartedJob(
            IMetricRepository metricRepository,
            ITicketRepository ticketRepository,
            ITicketMetricEventRepository ticketMetricEventRepository,
            ITicketMetricEventBuilder ticketMetricEventBuilder,
            IMetricConditionsChecker metricConditionsChecker,
            ITicketMetricCalculator ticketMetricCalculator,
            ITicketMetricSummaryBuilder ticketMetricSummaryBuilder,
            IUnitOfWork unitOfWork,
            ILoggerFactory loggerFactory,
            IEventBus eventBus)
        {
            _metricRepository = metricRepository;
            _metricConditionsChecker = metricConditionsChecker;
            _ticketRepository = ticketRepository;
            _ticketMetricCalculator = ticketMetricCalculator;
            _ticketMetricEventRepository = ticketMetricEventRepository;
            _unitOfWork = unitOfWork;
            _eventBus = eventBus;
            _ticketMetricSummaryBuilder = ticketMetricSummaryBuilder;
            _ticketMetricEventBuilder = ticketMetricEventBuilder;
            _logger = loggerFactory.Get("SLA");
        }

        public void Execute()
        {
            var stopwatch = Stopwatch.StartNew();
            var shouldReschedule = false;

            try
            {
                shouldReschedule = AddMetricEvents();

                // On success the job is rescheduled with errors rethrown. On failure, the catch
                // below reschedules with rethrowing turned off, so the original exception is the
                // one that propagates.
                RescheduleJob(shouldReschedule);
            }
            catch (Exception)
            {
                // If AddMetricEvents threw, shouldReschedule is still false here, so an archived
                // metric is not rescheduled. If the first RescheduleJob call threw, this is a
                // second attempt, and its own error is only logged.
                RescheduleJob(shouldReschedule, false);
                throw;
            }
            finally
            {
                stopwatch.Stop();
            }

            // Reached only on success, because the catch rethrows; a failed run writes no timing
            // log.
            var elapsed = stopwatch.ElapsedMilliseconds;
            var message = string.Format("Adding WorkingWeekDayStarted Events, elapsed {0} millisecond", elapsed);
            _logger.Trace(message);
        }

        protected override void RescheduleJob(bool shouldReschedule, bool rethrowException = true)
        {
            var metric = _metricRepository.Get(MetricId);

            // A metric that is not archived is always rescheduled. An archived metric stops only
            // after a run that found no tickets in range.
            if (metric.ArchiveDate.HasValue && !shouldReschedule)
            {
                return;
            }

            try
            {
                _eventBus.Trigger(new MetricDayReschedule(MetricId, WeekDayWorkHoursId, true, false, ScheduledFireTimeUtc));
                _unitOfWork.SaveChanges();
            }
            catch (Exception e)
            {
                _logger.Error(e, string.Format("Error while rescheduling WorkingWeekDayStartedJob for metric {0}", metric.Id));
                if (rethrowException)
                {
                    throw;
                }
            }
        }

        private bool AddMetricEvents()
        {
            var metric = _metricRepository.Get(MetricId);
            var startEventDate = ScheduledFireTimeUtc;

            // Tickets are limited to those created on or after the metric's creation date and, for
            // an archived metric, on or before its archive date.
            var tickets = _ticketRepository.GetAll().Where(ticket => !ticket.Deleted)
                .Where(t => t.CreationDate >= metric.CreationDate);

            if (metric.ArchiveDate.HasValue)
            {
                tickets = tickets.Where(t => t.CreationDate <= metric.ArchiveDate.Value);
            }

            // The reschedule signal is the count of this list, not the count of built events.
            // Tickets that are in range but fail the conditions therefore still keep an archived
            // metric scheduled.
            var ticketsCollection = tickets.ToList();

            var ticketMetricEvents = ticketsCollection
                .Where(ticket => _metricConditionsChecker.AreAllConditionFulfilled(metric, ticket))
                .Where(t => IsMetricOperational(t, metric))
                .ToList()
                .Select(ticket =>
                {
                    try
                    {
                        var ticketMetricSummary = _ticketMetricSummaryBuilder.Build(ticket, metric);
                        // The new event runs if the ticket's current summary comes from a finished
                        // working week day or is already running; otherwise it is built with
                        // running set to false.
                        var eventIsRunning = ticketMetricSummary.Origin is WeekWorkDayFinishedOrigin ||
                                             ticketMetricSummary.IsRunning;

                        var data = _ticketMetricCalculator.CalculateActualTicketMetricMetaData(ticket, metric, startEventDate);
                        // The overrun date is derived from the transgression time accumulated up
                        // to the fire time.
                        var overRunDate = _ticketMetricCalculator.CalculateTicketMetricOverRunDate(ticket, metric, data.TransgressionTime, startEventDate);

                        return _ticketMetricEventBuilder
                            .WithTicket(ticket)
                            .WithMetric(metric)
                            .WithEventCreationDate(startEventDate)
                            .WithTransgressionTime(data.TransgressionTime)
                            .WithOverRunDate(overRunDate)
                            .WithRunning(eventIsRunning)
                            .WithEventType(TicketMetricEventType.TicketMetricStarted)
                            .WithOriginType(TicketMetricEventOriginType.WorkingWeekDayStarted)
                            .BuildEvent();
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e,
                            string.Format("Error while adding WorkingWeekDayStartedJob event for ticket {0} and metric {1}",
                                ticket.Id, metric.Id));
                        // A failure for one ticket is logged and yields null, which is filtered
                        // out below, so the other tickets' events are still saved.
                        return null;
                    }
                })
                .Where(e => e != null)
                .ToList();

            _ticketMetricEventRepository.AddRange(ticketMetricEvents.ToArray());
            _unitOfWork.SaveChanges();

            return ticketsCollection.Any();
        }
    }
}
