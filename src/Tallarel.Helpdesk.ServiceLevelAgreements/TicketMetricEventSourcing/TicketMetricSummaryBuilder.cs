/*
 * Picks the metric event that best describes a ticket's current state for one metric and wraps it
 * in a TicketMetricSummary. Build stores the metric, a reference date and the ranked events in
 * fields. The reference date is the latest closing time for closed tickets, otherwise the given or
 * current UTC time. The private helpers read those fields, so they are valid only after Build sets
 * them. The helpers are tried in a fixed priority: suspension (for SummaryOpenTime only), closing,
 * a started free work day with no finish, a finished working day with no later start, and finally
 * the top-ranked event.
 */
using System;
using System.Linq;
using Optional;
using Optional.Unsafe;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Extensions;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetricEventSourcing
{
    internal class TicketMetricSummaryBuilder : ITicketMetricSummaryBuilder
    {
        private readonly ITicketMetricEventOriginRefreshService _eventOriginRefreshService;
        private DateTime _lastTicketNotClosedDate;
        private Metric _metric;

        private IOrderedEnumerable<MetricEventWithOrigin> _ticketMetricEvents;

        public TicketMetricSummaryBuilder(ITicketMetricEventOriginRefreshService eventOriginRefreshService)
        {
            _eventOriginRefreshService = eventOriginRefreshService;
        }

        public TicketMetricSummary Build(Ticket ticket, Metric metric, DateTime? now)
        {
            if (ticket.Status == TicketStatus.Closed)
            {
                // A closed ticket is evaluated at its latest closing moment; Max throws if there is no
                // closing status event.
                _lastTicketNotClosedDate = ticket.Events
                    .OfType<TicketStatusChangedEvent>()
                    .Where(e => e.NewStatus == TicketStatus.Closed)
                    .Max(e => e.CreationDate);
            }
            else
            {
                _lastTicketNotClosedDate = now ?? Core.Domain.Model.Utils.Time.SystemTime.UtcNow;
            }

            _metric = metric;

            // Events are filtered to this metric, then ranked so that those whose Type differs
            // from the enum default come first, newest first within each group. The Select and the
            // ordering stay deferred, so every helper query re-runs the cast and the origin
            // refresh over the filtered list.
            _ticketMetricEvents = ticket.MetricEvents
                .Where(tme => tme.Metric.Id == metric.Id).ToList()
                .Select(CastToMetricEventWithOrigin)
                .OrderByDescending(tme => (tme.Event.Type != default(TicketMetricEventType)) ? 1 : 0 )
                .ThenByDescending(tme => tme.Event.CreationDate);

            var mostImportantOrigin = GetMostImportantOrigin(metric.TimeResolveType);

            return new TicketMetricSummary
            {
                IsRunning = mostImportantOrigin.IsRunning, Origin = mostImportantOrigin.EventOrigin,
                Event = mostImportantOrigin.Event
            };
        }

        /// <summary>
        /// The origin is passed through the refresh service before use, and the event's running
        /// state is copied alongside it.
        /// </summary>
        private MetricEventWithOrigin CastToMetricEventWithOrigin(TicketMetricEvent ticketMetricEvent)
        {
            return new MetricEventWithOrigin
            {
                Event = ticketMetricEvent,
                EventOrigin = _eventOriginRefreshService.RefreshTicketMetricEventOrigin(ticketMetricEvent
                    .EventOrigin),
                IsRunning = ticketMetricEvent.IsRunning
            };
        }

        /// <summary>
        /// Returns the finished-working-day event only when all of these hold: the metric uses
        /// working hours, a last working day before the reference date exists, an event records
        /// that day finishing, no event is a cancellation, and no working-day start event was
        /// created at or after it. Example: a finish at 18:00 followed by a start at 09:00 the next
        /// day yields None.
        /// </summary>
        private Option<MetricEventWithOrigin> GetFinishedWorkDayOrigin()
        {
            if(_metric.UseWorkingHours == false)
            {
                return Option.None<MetricEventWithOrigin>();
            }
            var lastWorkDayFinished = _metric.WeekWorkingHours.WeekDays.GetLastWorkingDayBeforeDate(_lastTicketNotClosedDate);
            if(lastWorkDayFinished == null)
            {
                return Option.None<MetricEventWithOrigin>();
            }
            // FirstOrDefault picks the top-ranked finished event for that day if several exist.
            var finishedWorkDayEvent = _ticketMetricEvents.Where(tme => tme.EventOrigin is WeekWorkDayFinishedOrigin)
                .FirstOrDefault(tme =>
                    ((WeekWorkDayFinishedOrigin)tme.EventOrigin).WeekDayWorkHoursFinished.Id ==
                    lastWorkDayFinished.Id);
            if(finishedWorkDayEvent == null)
            {
                return Option.None<MetricEventWithOrigin>();
            }

            if (_ticketMetricEvents.FirstOrDefault(x => x.Event.Type == TicketMetricEventType.TicketMetricCanceled) != null)
            {
                return Option.None<MetricEventWithOrigin>();
            }

            if(!_ticketMetricEvents.Where(tme => tme.EventOrigin is WeekWorkDayStartedOrigin)
                .Any(tme => tme.Event.CreationDate >= finishedWorkDayEvent.Event.CreationDate))
            {
                return Option.Some(finishedWorkDayEvent);
            }

            return Option.None<MetricEventWithOrigin>();
        }

        private MetricEventWithOrigin GetMostImportantOrigin(TimeResolveType metricType)
        {
            // Suspension outranks closing only for SummaryOpenTime metrics; other types go
            // straight to the closed check.
            if (metricType == TimeResolveType.SummaryOpenTime)
            {
                var ticketSuspendedOrigin = GetTicketSuspendedOrigin();
                if (ticketSuspendedOrigin.HasValue)
                {
                    return ticketSuspendedOrigin.ValueOrFailure();
                }
            }

            var ticketClosedOrigin = GetTicketClosedOrigin();
            if (ticketClosedOrigin.HasValue)
            {
                return ticketClosedOrigin.ValueOrFailure();
            }

            var unfinishedFreeWorkDayOrigin = GetUnfinishedFreeWorkDayOrigin();
            if (unfinishedFreeWorkDayOrigin.HasValue)
            {
                return unfinishedFreeWorkDayOrigin.ValueOrFailure();
            }

            var finishedWorkDayOrigin = GetFinishedWorkDayOrigin();
            if(finishedWorkDayOrigin.HasValue)
            {
                return finishedWorkDayOrigin.ValueOrFailure();
            }

            // With no event for this metric the ranking is empty and First throws
            // InvalidOperationException.
            return _ticketMetricEvents.First();
        }

        private Option<MetricEventWithOrigin> GetTicketClosedOrigin()
        {
            // Only the top-ranked status-changed event is checked, so a closing event ranked below
            // another status change does not count.
            var closedOrigin = _ticketMetricEvents
                .FirstOrDefault(tme => tme.EventOrigin is TicketStatusChangedOrigin);

            if (closedOrigin != null && ((TicketStatusChangedOrigin) closedOrigin.EventOrigin)
                .TicketStatusChangedEvent.NewStatus == TicketStatus.Closed)
            {
                return Option.Some(closedOrigin);
            }

            return Option.None<MetricEventWithOrigin>();
        }

        private Option<MetricEventWithOrigin> GetTicketSuspendedOrigin()
        {
            // This is the same top-ranked status event as in the closed check; it counts only if
            // IsSuspended returns true for it.
            var suspendedOrigin = _ticketMetricEvents
                .FirstOrDefault(tme => tme.EventOrigin is TicketStatusChangedOrigin);

            if (suspendedOrigin != null && ((TicketStatusChangedOrigin) suspendedOrigin.EventOrigin).IsSuspended())
            {
                return Option.Some(suspendedOrigin);
            }

            return Option.None<MetricEventWithOrigin>();
        }

        private Option<MetricEventWithOrigin> GetUnfinishedFreeWorkDayOrigin()
        {
            // Takes the top-ranked free-work-day start and returns it unless some finished origin
            // refers to the same free work day id; with no finished origins at all, All is true
            // and the start is returned.
            var unfinishedFreeWorkDayOrigin = _ticketMetricEvents.FirstOrDefault(tme => tme.EventOrigin is FreeWorkDayStartedOrigin);
            if (unfinishedFreeWorkDayOrigin == null)
            {
                return Option.None<MetricEventWithOrigin>();
            }

            var freeWorkDay = ((FreeWorkDayStartedOrigin) unfinishedFreeWorkDayOrigin.EventOrigin).FreeWorkDayStarted;
            if (_ticketMetricEvents.Select(tme => tme.EventOrigin)
                .OfType<FreeWorkDayFinishedOrigin>()
                .All(fwd => fwd.FreeWorkDayFinished.Id != freeWorkDay.Id))
            {
                return Option.Some(unfinishedFreeWorkDayOrigin);
            }

            return Option.None<MetricEventWithOrigin>();
        }
    }
}
