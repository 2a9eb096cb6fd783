/*
 * Domain event naming a metric and one of its WeekDayWorkHours entries by Guid, with a UTC fire
 * time and two flags that mark whether the start or the end of that working day is concerned.
 * Every value is set in the constructor, and nothing in the class changes it afterwards.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents
{
    public class MetricDayReschedule : IDomainEvent
    {
        public MetricDayReschedule(Guid metricId, Guid weekDayWorkHoursId, bool dayStart, bool dayEnd, DateTime scheduledFireTimeUtc)
        {
            MetricId = metricId;
            WeekDayWorkHoursId = weekDayWorkHoursId;
            DayStart = dayStart;
            DayEnd = dayEnd;
            ScheduledFireTimeUtc = scheduledFireTimeUtc;
        }

        public Guid MetricId { get; private set; }

        public Guid WeekDayWorkHoursId { get; private set; }

        public bool DayStart { get; private set; }

        public bool DayEnd { get; private set; }

        public DateTime ScheduledFireTimeUtc { get; private set; }
    }
}
