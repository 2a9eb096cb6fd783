/*
 * A scheduled job checks one ticket against one metric at the job's fire time and, if the metric's
 * target has already been passed, records an overrun event and requests a notification. Execute
 * reads the ticket and metric ids from the job data and loads both. It then requires the metric's
 * conditions to hold and the metric to be operational for the ticket. Next it asks the calculator
 * for the metric metadata as of the scheduled fire time. Only a transgression date at or before
 * that time leads to GenerateTicketMetricOverRunEvent, and every other outcome is logged as an
 * error.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.GeneralNotifications.ServiceLevelAgreement;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Jobs
{
    public class MetricOverRunJob : AdoJob, IExecutable
    {
        private readonly IMetricConditionsChecker _conditionsChecker;
        private readonly IMetricOverRunNotificationGenerator _generator;
        private readonly ILogger _logger;
        private readonly IMetricRepository _metricRepository;
        private readonly ITicketMetricCalculator _ticketMetricCalculator;
        private readonly ITicketMetricEventBuilder _ticketMetricEventBuilder;
        private readonly ITicketMetricEventRepository _ticketMetricEventRepository;
        private readonly ITicketRepositoryWithDeleted _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;

        public MetricOverRunJob(
            IMetricRepository metricRepository,
            ITicketRepositoryWithDeleted ticketRepository,
            ITicketMetricEventRepository ticketMetricEventRepository,
            ITicketMetricEventBuilder ticketMetricEventBuilder,
            IMetricOverRunNotificationGenerator generator,
            IMetricConditionsChecker conditionsChecker,
            ITicketMetricCalculator ticketMetricCalculator,
            IUnitOfWork unitOfWork,
            ILoggerFactory loggerFactory)
        {
            _ticketRepository = ticketRepository;
            _metricRepository = metricRepository;
            _ticketMetricCalculator = ticketMetricCalculator;
            _ticketMetricEventRepository = ticketMetricEventRepository;
            _unitOfWork = unitOfWork;
            _conditionsChecker = conditionsChecker;
            _generator = generator;
            _ticketMetricEventBuilder = ticketMetricEventBuilder;
            _logger = loggerFactory.Get("SLA");
        }

        public void Execute()
        {
            // Both ids are read from the job data as strings; a non-string value or a malformed
            // GUID makes these lines throw before anything is loaded.
            var ticketId = Guid.Parse((string)Data["TicketId"]);
            var metricId = Guid.Parse((string)Data["MetricId"]);
            var ticket = _ticketRepository.Get(ticketId);
            var metric = _metricRepository.Get(metricId);
            // The scheduled fire time is the reference point, not the current clock, so a job that
            // runs late still judges the metric at the moment it was scheduled for.
            var eventCreationDate = ScheduledFireTimeUtc;

            if (_conditionsChecker.AreAllConditionFulfilled(metric, ticket) &&
                IsMetricOperational(ticket, metric))
            {
                var data = _ticketMetricCalculator.CalculateActualTicketMetricMetaData(ticket,
                    metric, eventCreationDate);
                
                // Example: with a transgression date of 10:00, a job scheduled for 10:00 or later
                // creates the event. A job scheduled for 09:59, or metadata with no transgression
                // date, goes to the error log below.
                if (data.TransgressionDate.HasValue && data.TransgressionDate <= eventCreationDate)
                {
                    GenerateTicketMetricOverRunEvent(metric, data, ticket, metricId, ticketId, eventCreationDate);
                }
                else
                {
                    var message = string.Format(
                        "Metric with id:{0} for ticket with id:{1} on trigger time {2} job started to early.\n                           Calculated metric overRunDate: {3}, transgression time: {4} UtcNow {5}", metricId,
                        ticketId, data.TransgressionDate,
                        data.TransgressionDate, data.TransgressionTime, eventCreationDate);
                    _logger.Error(message);
                }
            }
            else
            {
                // Reached when the conditions fail or the metric is not operational for this
                // ticket; no event or notification is produced.
                var message = string.Format("Metric with id:{0} conditions are not valid for ticket with id:{1} on trigger time {2}", metricId, ticketId, eventCreationDate);
                _logger.Error(message);
            }
        }

        private void GenerateTicketMetricOverRunEvent(Metric metric, MetricMetadata data, Ticket ticket,
            Guid metricId, Guid ticketId, DateTime eventCreationDate)
        {
            // The overrun time is recomputed from the transgression date rather than taken from
            // the metadata. Value cannot throw here, because Execute calls this method only after
            // checking HasValue.
            var transgressionTime = _ticketMetricCalculator.CalculateTicketMetricOverRunTime(ticket, metric,
                data.TransgressionDate.Value);
            var ticketMetricEvent = _ticketMetricEventBuilder
                    .WithTicket(ticket).WithMetric(metric)
                    .WithEventCreationDate(eventCreationDate)
                    .WithTransgressionTime(transgressionTime)
                    .WithOverRunDate(data.TransgressionDate)
                    .WithEventType(TicketMetricEventType.TicketOverRunMetric)
                    .WithOriginType(TicketMetricEventOriginType.Null)
                    .WithRunning(true).BuildEvent();

            // The notification request and the new event are both issued before the single
            // SaveChanges call. The event is built as running, with a null origin type.
            _generator.CreateNotification(metric, ticket);
            _ticketMetricEventRepository.Add(ticketMetricEvent);
            _unitOfWork.SaveChanges();
            var message = string.Format("Metric with id:{0} for ticket with id:{1} on trigger time {2} sended notification {3}", metricId, ticketId, data.TransgressionDate, SystemTime.UtcNow);
            _logger.Trace(message);
        }
    }
}
