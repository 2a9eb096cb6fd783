/*
 * Builds TicketMetricEvent objects through a fluent interface: each With method stores one value
 * in a field and returns the same builder, and BuildEvent passes every stored field to the event
 * constructor. BuildStartedEvent instead always marks the event running and picks a started or
 * continue type by reading the newest stored event for the same ticket and metric. WithOriginType
 * derives the origin at once, from the free work day repository, the metric's weekly working hours
 * or the origin factory, using the creation date stored so far or the current UTC time. Call order
 * therefore matters: WithMetric must come before WithOriginType, and WithEventCreationDate must
 * come before it for the origin to match that date.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers;
using Tallarel.Helpdesk.ServiceLevelAgreements.Extensions;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public class TicketMetricEventBuilder : ITicketMetricEventBuilder
    {
        private readonly IFreeWorkDaysRepository _freeWorkDaysRepository;

        private readonly ITicketMetricEventOriginFactory _ticketMetricEventOriginFactory;

        private readonly ITicketMetricEventService _ticketMetricEventService;

        /// <summary>
        /// Stays null unless WithEventCreationDate is called; the origin helpers then use
        /// SystemTime.UtcNow, and BuildEvent passes null on to the event.
        /// </summary>
        private DateTime? _eventCreationDate;

        private TicketMetricEventOrigin _eventOrigin;

        private TicketMetricEventType _eventType;

        /// <summary>
        /// Read only by BuildEvent; BuildStartedEvent always passes true.
        /// </summary>
        private bool _isRunning;

        private Metric _metric;

        private DateTime? _overRunDate;

        private Ticket _ticket;

        private TimeSpan _transgressionTime;

        public TicketMetricEventBuilder(IFreeWorkDaysRepository freeWorkDaysRepository,
                                        ITicketMetricEventOriginFactory ticketMetricEventOriginFactory,
                                        ITicketMetricEventService ticketMetricEventService)
        {
            _freeWorkDaysRepository = freeWorkDaysRepository;
            _ticketMetricEventOriginFactory = ticketMetricEventOriginFactory;
            _ticketMetricEventService = ticketMetricEventService;
        }

        /// <summary>
        /// Fields are not reset after building, so a reused builder carries every value not
        /// overwritten into the next event.
        /// </summary>
        public TicketMetricEvent BuildEvent()
        {
            return new TicketMetricEvent(
                _eventType,
                _ticket,
                _metric,
                _transgressionTime,
                _overRunDate,
                _isRunning,
                _eventOrigin,
                _eventCreationDate);
        }

        /// <summary>
        /// Needs WithTicket and WithMetric first. The origin comes from the metadata unless its
        /// type is Null, in which case the builder's own origin is used; _eventType and _isRunning
        /// are ignored here.
        /// </summary>
        public TicketMetricEvent BuildStartedEvent(MetricMetadata data)
        {
            var origin = data.LastTicketMetricEventOrigin.EventOriginType == TicketMetricEventOriginType.Null
                             ? _eventOrigin
                             : data.LastTicketMetricEventOrigin;

            // Sorting newest first by CreationDate and taking the first gives the latest event, or
            // null when the ticket has none for this metric.
            var lastTicketMetricEvent = _ticketMetricEventService
                .GetEventsForTicketAndMetric(_ticket, _metric, true)
                .OrderByDescending(e => e.CreationDate)
                .FirstOrDefault();

            // If the latest event was TicketMetricStarted or TicketMetricContinue, the metric was
            // already running, so this becomes a continue; with no earlier event or any other
            // latest type it becomes a fresh start.
            var type = lastTicketMetricEvent != null
                       && (lastTicketMetricEvent.Type == TicketMetricEventType.TicketMetricStarted
                           || lastTicketMetricEvent.Type == TicketMetricEventType.TicketMetricContinue)
                           ? TicketMetricEventType.TicketMetricContinue
                           : TicketMetricEventType.TicketMetricStarted;

            // The creation date is passed as null, so a date set through WithEventCreationDate
            // does not reach this event.
            return new TicketMetricEvent(type, _ticket, _metric, _transgressionTime, _overRunDate, true, origin, null);
        }

        public ITicketMetricEventBuilder WithEventCreationDate(DateTime creationDate)
        {
            _eventCreationDate = creationDate;
            return this;
        }

        public ITicketMetricEventBuilder WithEventType(TicketMetricEventType eventType)
        {
            _eventType = eventType;
            return this;
        }

        public ITicketMetricEventBuilder WithMetric(Metric metric)
        {
            _metric = metric;
            return this;
        }

        public ITicketMetricEventBuilder WithOrigin(TicketMetricEventOrigin eventOrigin)
        {
            _eventOrigin = eventOrigin;
            return this;
        }

        /// <summary>
        /// The origin is computed now from the current _metric and _eventCreationDate; setting
        /// either afterwards does not change it.
        /// </summary>
        public ITicketMetricEventBuilder WithOriginType(TicketMetricEventOriginType originType)
        {
            _eventOrigin = CreateOrigin(originType, _metric);
            return this;
        }

        public ITicketMetricEventBuilder WithOverRunDate(DateTime? overRunDate)
        {
            _overRunDate = overRunDate;
            return this;
        }

        public ITicketMetricEventBuilder WithRunning(bool isRunning)
        {
            _isRunning = isRunning;
            return this;
        }

        public ITicketMetricEventBuilder WithTicket(Ticket ticket)
        {
            _ticket = ticket;
            return this;
        }

        public ITicketMetricEventBuilder WithTransgressionTime(TimeSpan transgressionTime)
        {
            _transgressionTime = transgressionTime;
            return this;
        }

        /// <summary>
        /// Finds the free work day period covering the same moment one day earlier. Single throws
        /// when no period or more than one period contains that moment.
        /// </summary>
        private TicketMetricEventOrigin CreateFreeWorkDayFinishedOrigin(DateTime? now)
        {
            now ??= SystemTime.UtcNow;

            // Example: now 10 March 08:00 gives 9 March 08:00, compared inclusively against each
            // period's StartDate and EndDate.
            var freeWorkDayYesterday = now.Value.AddDays(-1);

            return new FreeWorkDayFinishedOrigin(
                _freeWorkDaysRepository.GetAll()
                                       .Single(
                                           freeWorkDay =>
                                               freeWorkDay.StartDate <= freeWorkDayYesterday &&
                                               freeWorkDay.EndDate >= freeWorkDayYesterday));
        }

        /// <summary>
        /// Same lookup as the finished origin but at the moment itself; Single throws unless
        /// exactly one period contains it.
        /// </summary>
        private TicketMetricEventOrigin CreateFreeWorkDayStartedOrigin(DateTime? now)
        {
            now ??= SystemTime.UtcNow;

            return new FreeWorkDayStartedOrigin(
                _freeWorkDaysRepository.GetAll()
                                       .Single(
                                           freeWorkDay =>
                                               freeWorkDay.StartDate <= now && freeWorkDay.EndDate >= now));
        }

        /// <summary>
        /// The metric check runs for every origin type, including Null and the free work day types
        /// that never read the metric.
        /// </summary>
        private TicketMetricEventOrigin CreateOrigin(TicketMetricEventOriginType originType, Metric metric)
        {
            if (metric == null)
            {
                throw new ArgumentNullException<Metric>(
                    "Metric must be specified before run WithOrigin method");
            }

            switch (originType)
            {
                case TicketMetricEventOriginType.FreeWorkDayStarted:
                    return CreateFreeWorkDayStartedOrigin(_eventCreationDate);
                case TicketMetricEventOriginType.FreeWorkDayFinished:
                    return CreateFreeWorkDayFinishedOrigin(_eventCreationDate);
                case TicketMetricEventOriginType.WorkingWeekDayStarted:
                    return CreateWorkingWeekStartedOrigin(metric, _eventCreationDate);
                case TicketMetricEventOriginType.WorkingWeekDayFinished:
                    return CreateWorkingWeekFinishedOrigin(metric, _eventCreationDate);
                case TicketMetricEventOriginType.Null:
                    return _ticketMetricEventOriginFactory.CreateNullOrigin();
                default:
                    // Reached for any enum value not handled above.
                    throw new ArgumentOutOfRangeException(nameof(originType), originType, null);
            }
        }

        /// <summary>
        /// Asks the metric's week days for the last working day before the given moment and throws
        /// a plain Exception when there is none.
        /// </summary>
        private TicketMetricEventOrigin CreateWorkingWeekFinishedOrigin(Metric metric, DateTime? now)
        {
            now ??= SystemTime.UtcNow;

            var weekDayWorkHours = metric.WeekWorkingHours.WeekDays.GetLastWorkingDayBeforeDate(now.Value);

            if (weekDayWorkHours == null)
            {
                throw new Exception(
                    "Selected date is not include in any working day definition");
            }

            return new WeekWorkDayFinishedOrigin(weekDayWorkHours);
        }

        /// <summary>
        /// Takes the first week day entry whose working period contains the moment, so the order of
        /// WeekDays decides when several entries match; throws when none matches.
        /// </summary>
        private TicketMetricEventOrigin CreateWorkingWeekStartedOrigin(Metric metric, DateTime? now)
        {
            now ??= SystemTime.UtcNow;

            var weekDayWorkHours =
                metric.WeekWorkingHours.WeekDays.FirstOrDefault(
                    x => x.IsValidDateTimeBetweenWorkDay(now.Value));

            if (weekDayWorkHours == null)
            {
                throw new Exception(
                    "Specified time is not include in working day definition");
            }

            return new WeekWorkDayStartedOrigin(weekDayWorkHours);
        }
    }
}
