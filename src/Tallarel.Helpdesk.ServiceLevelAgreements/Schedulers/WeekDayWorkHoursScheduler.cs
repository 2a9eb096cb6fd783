/*
 * Schedules one-shot started and ended jobs for a metric's working hours on one week day.
 * AddTrigger takes a single UTC now and passes it to both helpers. Each helper turns its start or
 * end day, hour and minute into a run time through DateTimeFactory.FindNextDayMatchingCronData and
 * attaches the metric and week-day ids as job data. Keys begin with the working-hours prefix that
 * ServiceLevelAgreementRescheduler deletes by pattern.
 */
using System;
using System.Collections.Generic;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Jobs;
using Tallarel.Helpdesk.Scheduler;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers
{
    public class WeekDayWorkHoursScheduler : IWeekDayWorkHoursScheduler
    {
        private const string TriggerPrefix = "workingWeekDayHoursTrigger_";

        private const string TriggerPrefixEnd = "workingWeekDayHoursTrigger_end";

        private const string TriggerPrefixStart = "workingWeekDayHoursTrigger_start";

        private readonly IDBSchedulerService _schedulerService;

        public WeekDayWorkHoursScheduler(IDBSchedulerService schedulerService)
        {
            _schedulerService = schedulerService;
        }

        public void AddEndTrigger(Metric metric, WeekDayWorkHours weekDay, DateTime now)
        {
            // The key is the end prefix, the end day's text, then the week-day and metric ids in
            // "N" form, so each week day and metric pair has its own end job.
            var jobKey = new WorkingWeekDayEndedJobKey(TriggerPrefixEnd + weekDay.DayOfEnd + weekDay.Id.ToString("N") + metric.Id.ToString("N"));
            var data = InitData(metric, weekDay);
            var time = DateTimeFactory.FindNextDayMatchingCronData(new CronData(weekDay.DayOfEnd, weekDay.End.Hours, weekDay.End.Minutes), now);
            _schedulerService.ScheduleSimpleJob<WorkingWeekDayEndedJob>(jobKey, time, data);
        }

        public void AddStartTrigger(Metric metric, WeekDayWorkHours weekDay, DateTime now)
        {
            var jobKey = new WorkingWeekDayStartedJobKey(TriggerPrefixStart + weekDay.DayOfStart + weekDay.Id.ToString("N") + metric.Id.ToString("N"));
            var data = InitData(metric, weekDay);
            var time = DateTimeFactory.FindNextDayMatchingCronData(new CronData(weekDay.DayOfStart, weekDay.Start.Hours, weekDay.Start.Minutes), now);
            _schedulerService.ScheduleSimpleJob<WorkingWeekDayStartedJob>(jobKey, time, data);
        }

        public void AddTrigger(Metric metric, WeekDayWorkHours weekDay)
        {
            // One reference time keeps the start and end calculations consistent with each other.
            var now = SystemTime.UtcNow;
            AddStartTrigger(metric, weekDay, now);
            AddEndTrigger(metric, weekDay, now);
        }

        private Dictionary<string, object> InitData(Metric metric, WeekDayWorkHours weekDay)
        {
            return new Dictionary<string, object>
            {
                ["MetricId"] = metric.Id.ToString(),
                ["WeekDayWorkHoursId"] = weekDay.Id.ToString()
            };
        }

    }
}
