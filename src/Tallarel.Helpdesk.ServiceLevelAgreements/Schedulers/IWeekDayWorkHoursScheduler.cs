/*
 * Schedules triggers for a metric's work hours on a week day: start and end triggers relative to a
 * given now, or one trigger without it.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers
{
    public interface IWeekDayWorkHoursScheduler
    {
        void AddEndTrigger(Metric metric, WeekDayWorkHours weekDay, DateTime now);

        void AddStartTrigger(Metric metric, WeekDayWorkHours weekDay, DateTime now);

        void AddTrigger(Metric metric, WeekDayWorkHours weekDay);
    }
}
