/*
 * Recomputes the overrun date of a ticket metric after free working days change, and moves its
 * scheduled trigger to match. Process exits without changes when the metric is closed, its
 * conditions no longer hold, the pair has no events, or the newest event has no overrun date.
 * Otherwise it takes the newest event by creation date and recalculates the overrun date from that
 * event's transgression time, counted from its creation date. It writes the result onto that event
 * object and replaces the pair's scheduler trigger.
 */
using System.Linq;

using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Metrics;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Processors
{
    internal class ServiceLevelAgreementOnFreeWorkDayChangedProcessor : IServiceLevelAgreementOnFreeWorkDayChangedProcessor
    {
        private readonly IMetricConditionsChecker _metricConditionsChecker;
        private readonly ITicketMetricCalculator _ticketMetricCalculator;
        private readonly ITicketMetricEventRepository _ticketMetricEventRepository;
        private readonly IServiceLevelAgreementScheduler _slaScheduler;
        private readonly ITicketMetricEventService _ticketMetricEventService;

        public ServiceLevelAgreementOnFreeWorkDayChangedProcessor(ITicketMetricEventService ticketMetricEventService, IMetricConditionsChecker metricConditionsChecker, ITicketMetricCalculator ticketMetricCalculator, IServiceLevelAgreementScheduler slaScheduler, ITicketMetricEventRepository ticketMetricEventRepository)
        {
            _ticketMetricEventService = ticketMetricEventService;
            _metricConditionsChecker = metricConditionsChecker;
            _ticketMetricCalculator = ticketMetricCalculator;
            _slaScheduler = slaScheduler;
            _ticketMetricEventRepository = ticketMetricEventRepository;
        }

        public void Process(Ticket ticket, Metric metric)
        {
            if (_ticketMetricEventService.IsTicketMetricClosed(ticket, metric))
            {
                return;
            }

            if (!_metricConditionsChecker.AreAllConditionFulfilled(metric, ticket))
            {
                return;
            }

            // Sorting by creation date in descending order makes the first element the most recent
            // event for this ticket and metric; when there are no matching events, the result is
            // null.
            var lastTicketMetricCreatedEvent = _ticketMetricEventRepository.GetAll().Where(me => me.Metric.Id == metric.Id).Where(me => me.Ticket.Id == ticket.Id).OrderByDescending(me => me.CreationDate).ToList().FirstOrDefault();
            if (lastTicketMetricCreatedEvent == null)
            {
                return;
            }

            // When the newest event has no overrun date, it is left as is and no trigger is
            // rescheduled.
            if (!lastTicketMetricCreatedEvent.OverRunDate.HasValue)
            {
                return;
            }

            var overRunDate = _ticketMetricCalculator.CalculateTicketMetricOverRunDate ( ticket , metric , lastTicketMetricCreatedEvent.TransgressionTime , lastTicketMetricCreatedEvent.CreationDate );
            lastTicketMetricCreatedEvent.OverRunDate = overRunDate;
            // The trigger is replaced rather than added to: the earlier one is removed before the
            // recalculated overRunDate is scheduled.
            _slaScheduler.RemoveTriggerFromScheduler ( ticket , metric );
            _slaScheduler.AddTriggerToScheduler ( overRunDate , ticket , metric );
        }
    }
}
