/*
 * When a metric is added, this handler loads the metric by the event's id from the repository. If
 * the metric uses working hours, it registers one scheduler trigger per configured week day
 * through AddTrigger. Metrics without working hours get no triggers at all.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers;

namespace Tallarel.Helpdesk.Handlers.FreeWorkDays
{
    public class ScheduleWorkingWeekHours : IHandle<MetricAdded>
    {
        private readonly IMetricRepository _metricRepository;

        private readonly IWeekDayWorkHoursScheduler _weekDayWorkHoursScheduler;

        public ScheduleWorkingWeekHours(IWeekDayWorkHoursScheduler weekDayWorkHoursScheduler,
            IMetricRepository metricRepository)
        {
            _weekDayWorkHoursScheduler = weekDayWorkHoursScheduler;
            _metricRepository = metricRepository;
        }

        public void Handle(MetricAdded domainEvent)
        {
            var metric = _metricRepository.Get(domainEvent.MetricId);
            // The flag is checked on the loaded metric, not on the event, so the stored setting
            // decides.
            if (!metric.UseWorkingHours)
            {
                return;
            }

            // One AddTrigger call per week day, for example five calls for five configured days;
            // an empty WeekDays collection adds nothing.
            foreach (var weekDay in metric.WeekWorkingHours.WeekDays)
            {
                _weekDayWorkHoursScheduler.AddTrigger(metric, weekDay);
            }
        }
    }
}
