/*
 * Reacts to new metric events on a ticket by recomputing which of its metric events carry the main
 * overrun flag. It loads the ticket and groups its metric events by metric. It keeps the metrics
 * whose conditions hold for the ticket and that pass the canceled filter. It ranks the newest
 * event of each metric, separately for first-response and summary-open-time metrics. It then
 * clears every old flag, flags each winner and saves.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Filters;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.nVision.Web.DomainCore.Repository;
using System.Linq;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    /// <summary>
    /// Keeps at most two main overrun events per ticket, one for first-response metrics and one
    /// for summary-open-time metrics.
    /// </summary>
    public class SetMainOverRunEventOnNewMetricEventHandler : IHandle<NewTicketMetricEventsEvent>
    {
        /// <summary>
        /// Decides per metric whether the ticket meets that metric's conditions; metrics that fail
        /// are left out of the ranking.
        /// </summary>
        protected readonly IMetricConditionsChecker _conditionsChecker;
        private readonly ITicketRepositoryWithDeleted _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;

        public SetMainOverRunEventOnNewMetricEventHandler(IMetricConditionsChecker conditionsChecker,
                                                            ITicketRepositoryWithDeleted ticketRepository,
                                                            IUnitOfWork unitOfWork)
        {
            _conditionsChecker = conditionsChecker;
            _ticketRepository = ticketRepository;
            _unitOfWork = unitOfWork;
        }

        public void Handle(NewTicketMetricEventsEvent domainEvent)
        {
            var ticket = _ticketRepository.GetWithDeleted(domainEvent.TicketId);

            // Materialised with ToArray so the set of flags to clear is captured up front.
            var currentMainEvents = ticket.MetricEvents.Where(e => e.IsTicketMainOverRunEvent).ToArray();

            // Deferred query: nothing runs until FirstOrDefault below, and it is enumerated once
            // for each of the two filters that follow, so the condition checker can be called
            // twice per metric.
            var notCanceledMetricEventsGroupedByMetrics = ticket.MetricEvents
                                                            .GroupBy(e => e.Metric)
                                                            .Where(me => _conditionsChecker.AreAllConditionFulfilled(me.Key, ticket))
                                                            .Where(new MetricCanceledFilter(true).Filter.Compile());

            var calendarMetricEvents = notCanceledMetricEventsGroupedByMetrics
                                        .Where(m => m.Key.TimeResolveType == TimeResolveType.FirstRespond);

            var allCalendarsMetricEvents = notCanceledMetricEventsGroupedByMetrics
                                             .Where(m => m.Key.TimeResolveType == TimeResolveType.SummaryOpenTime);

            // Takes the newest event of each metric, then ranks running events first (they sort as
            // 0, stopped ones as 1), then earliest OverRunDate, then largest TransgressionTime,
            // then newest CreationDate. For example, of two running events overrunning at 10:00
            // and 11:00, the 10:00 one ranks first.
            var oldMaxCalendarOverRunEvent = calendarMetricEvents
                                                .Select(e => e.OrderByDescending(c => c.CreationDate)
                                                                    .FirstOrDefault())
                                                .Where(e => e != null)
                                                .OrderBy(e => !e.IsRunning ? 1 : 0)
                                                .ThenBy(e => e.OverRunDate)
                                                .ThenByDescending(e => e.TransgressionTime)
                                                .ThenByDescending(e => e.CreationDate);

            // Same ranking as above, applied to summary-open-time metrics.
            var oldMaxAllCalendarsOverRunEvent = allCalendarsMetricEvents
                                                    .Select(e => e.OrderByDescending(c => c.CreationDate)
                                                                        .FirstOrDefault())
                                                    .Where(e => e != null)
                                                    .OrderBy(e => !e.IsRunning ? 1 : 0)
                                                    .ThenBy(e => e.OverRunDate)
                                                    .ThenByDescending(e => e.TransgressionTime)
                                                    .ThenByDescending(e => e.CreationDate);

            var mainMaxCalendarOverRunEvent = oldMaxCalendarOverRunEvent.FirstOrDefault();

            var mainMaxAllCalendarsOverRunEvent = oldMaxAllCalendarsOverRunEvent.FirstOrDefault();

            // Flags are cleared before the winners are set, so an event that stays main ends up
            // flagged and one no longer chosen loses its flag. If no metric qualifies, the ticket
            // is left with no main event.
            foreach (var currentMainEvent in currentMainEvents)
            {
                currentMainEvent.IsTicketMainOverRunEvent = false;
            }

            if (mainMaxCalendarOverRunEvent != null)
            {
                mainMaxCalendarOverRunEvent.IsTicketMainOverRunEvent = true;
            }

            if (mainMaxAllCalendarsOverRunEvent != null)
            {
                mainMaxAllCalendarsOverRunEvent.IsTicketMainOverRunEvent = true;
            }

            // Persists both the cleared and the newly set flags in one save.
            _unitOfWork.SaveChanges();
        }
    }
}
