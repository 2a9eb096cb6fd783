/*
 * Reschedules a single week day of a metric. It loads the metric, picks the week day whose id
 * matches the event, and adds a start trigger, an end trigger or both. Each trigger is set to the
 * event's ScheduledFireTimeUtc.
 */
using System.Linq;

using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;

namespace Tallarel.Helpdesk.Handlers.FreeWorkDays
{
    public class ScheduleWorkingWeekHoursOfSingleDay : IHandle<MetricDayReschedule>
    {
        private readonly IMetricRepository _metricRepository;

        private readonly IWeekDayWorkHoursScheduler _weekDayWorkHoursScheduler;

        public ScheduleWorkingWeekHoursOfSingleDay(IWeekDayWorkHoursScheduler weekDayWorkHoursScheduler,
            IMetricRepository metricRepository)
        {
            _weekDayWorkHoursScheduler = weekDayWorkHoursScheduler;
            _metricRepository = metricRepository;
        }

        public void Handle(MetricDayReschedule domainEvent)
        {
            var metric = _metricRepository.Get(domainEvent.MetricId);
            // Single throws if no week day, or more than one, has the given id, so an id missing
            // from the metric fails here before any trigger is added.
            var weekDay = metric.WeekWorkingHours.WeekDays.Single(w => w.Id == domainEvent.WeekDayWorkHoursId);

            // DayStart and DayEnd are checked independently. With both true, the start and end
            // triggers get the same fire time; with both false, nothing is scheduled.
            if (domainEvent.DayStart)
            {
                _weekDayWorkHoursScheduler.AddStartTrigger(
                    metric,
                    weekDay,
                    domainEvent.ScheduledFireTimeUtc);
            }

            if (domainEvent.DayEnd)
            {
                _weekDayWorkHoursScheduler.AddEndTrigger(
                    metric,
                    weekDay,
                    domainEvent.ScheduledFireTimeUtc);
            }
        }
    }
}
