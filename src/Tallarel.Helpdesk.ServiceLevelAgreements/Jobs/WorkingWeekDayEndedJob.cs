/*
 * When a working weekday ends, writes a stopped, non-running event with a WorkingWeekDayFinished
 * origin for each open ticket the job's metric applies to. It then triggers a MetricDayReschedule
 * event for the next run. Execute passes whether any candidate ticket was found to RescheduleJob.
 * On failure it still tries to reschedule, swallowing errors from that attempt, and then rethrows
 * the original exception. An archived metric stays rescheduled only while tickets created before
 * its archive date remain open.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Jobs
{
    public class WorkingWeekDayEndedJob : WeekJob, IExecutable
    {
        private readonly ILogger _logger;
        private readonly IMetricConditionsChecker _metricConditionsChecker;
        private readonly IMetricRepository _metricRepository;
        private readonly IEventBus _eventBus;
        private readonly ITicketMetricCalculator _ticketMetricCalculator;
        private readonly ITicketMetricEventBuilder _ticketMetricEventBuilder;
        private readonly ITicketMetricEventRepository _ticketMetricEventRepository;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;
        public WorkingWeekDayEndedJob(IMetricRepository metricRepository,
            ITicketRepository ticketRepository,
            ITicketMetricEventRepository ticketMetricEventRepository,
            ITicketMetricEventBuilder ticketMetricEventBuilder,
            IMetricConditionsChecker metricConditionsChecker,
            ITicketMetricCalculator ticketMetricCalculator,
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
            _ticketMetricEventBuilder = ticketMetricEventBuilder;
            _logger = loggerFactory.Get("SLA");
        }

        public void Execute()
        {
            var sw = Stopwatch.StartNew();
            // Starts false, so if AddMetricEvents throws, rescheduling proceeds as if no tickets
            // were found; for an archived metric that means no reschedule.
            var metricNotCompleted = false;
            try
            {
                metricNotCompleted = AddMetricEvents();
                // If this call throws, the catch below attempts the reschedule a second time with
                // errors swallowed, then rethrows.
                RescheduleJob(metricNotCompleted, true);
            }
            catch (Exception)
            {
                // Passing false makes a reschedule error only logged, so the throw below rethrows
                // the exception from the try block.
                RescheduleJob(metricNotCompleted, false);
                throw;
            }
            finally
            {
                // The stopwatch stops in every case, but the trace below is written only on
                // success.
                sw.Stop();
            }
            var elapsedMilliseconds = sw.ElapsedMilliseconds;
            var message = $"Adding WorkingWeekDayEndedJob Events, elapsed {elapsedMilliseconds} millisecond";
            _logger.Trace(message);
        }
        
        protected override void RescheduleJob(bool shouldReschedule, bool rethrowException)
        {
            var metric = _metricRepository.Get(MetricId);
            // For example, an archived metric with no remaining candidate tickets returns here and
            // is not rescheduled again. A non-archived metric always continues to the trigger.
            if (metric.ArchiveDate.HasValue && !shouldReschedule) return;
            try
            {
                // The reschedule is saved separately from the metric events, which AddMetricEvents
                // has already saved.
                _eventBus.Trigger(new MetricDayReschedule(MetricId, WeekDayWorkHoursId, false, true, ScheduledFireTimeUtc));
                _unitOfWork.SaveChanges();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Error while rescheduling WorkingWeekDayEndedJob for metric {metric.Id}");
                // Execute's success path passes true, so a reschedule failure after the events
                // were saved still fails the job.
                if (rethrowException) throw;
            }
        }

        private bool AddMetricEvents()
        {
            var metric = _metricRepository.Get(MetricId);
            // Read once so every event shares the same date even when ScheduledFireTimeUtc falls
            // back to the current time.
            var startEventDate = ScheduledFireTimeUtc;
            var ticketQuery = _ticketRepository.GetAll()
                .Where(ticket => ticket.Status != TicketStatus.Closed)
                .Where(t => t.CreationDate >= metric.CreationDate);
            if (metric.ArchiveDate.HasValue)
            {
                // For an archived metric, only tickets created between the metric's creation and
                // its archive date are considered.
                ticketQuery = ticketQuery.Where(t => t.CreationDate <= metric.ArchiveDate.Value);
            }

            var tickets = ticketQuery.ToList();

            // Lazy: the condition checks and the per-ticket try/catch run inside ToArray below,
            // and failed tickets yield null, which is filtered out.
            var events = tickets.Where(ticket => _metricConditionsChecker.AreAllConditionFulfilled(metric, ticket))
                .Where(t => IsMetricOperational(t, metric))
                .Select(ticket =>
                {
                    try
                    {
                        var metricMetaData =
                            _ticketMetricCalculator.CalculateActualTicketMetricMetaData(ticket, metric, startEventDate);
                        var overRunDate =
                            _ticketMetricCalculator.CalculateTicketMetricOverRunDate(
                                ticket,
                                metric,
                                metricMetaData.TransgressionTime,
                                startEventDate);
                        return _ticketMetricEventBuilder
                            .WithTicket(ticket)
                            .WithMetric(metric)
                            .WithEventCreationDate(startEventDate)
                            .WithTransgressionTime(metricMetaData.TransgressionTime)
                            .WithOverRunDate(overRunDate)
                            .WithRunning(false)
                            .WithEventType(TicketMetricEventType.TicketMetricStopped)
                            .WithOriginType(TicketMetricEventOriginType.WorkingWeekDayFinished)
                            .BuildEvent();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex,
                            $"Error while adding WorkingWeekDayEndedJob event for ticket {ticket.Id} and metric {metric.Id}");
                        return null;
                    }
                })
                .Where(e => e != null);

            _ticketMetricEventRepository.AddRange(events.ToArray());
            _unitOfWork.SaveChanges();
            // The result reflects candidate tickets, not created events: it is true even when
            // conditions or failures left no events to store.
            return tickets.Any();
        }
    }
}
