/*
 * Registers and removes a pair of one-shot scheduler jobs for each free work day: a started job at
 * its StartDate and an ended job at its EndDate, both carrying the day's id under "FreeWorkDayId".
 * Job identifiers are a prefix plus the id in "N" format, so RemoveTrigger can rebuild the same
 * two identifiers without any stored state.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.ServiceLevelAgreements.Jobs;
using Tallarel.Helpdesk.Scheduler;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Schedulers
{
    public class FreeWorkDayScheduler : IFreeWorkDayScheduler
    {
        private const string TriggerPrefix = "freeWorkDayTrigger_";

        private const string TriggerPrefixEnd = "freeWorkDayTrigger_end";

        private const string TriggerPrefixStart = "freeWorkDayTrigger_start";

        private readonly IDBSchedulerService _schedulerService;

        public FreeWorkDayScheduler(IDBSchedulerService schedulerService)
        {
            _schedulerService = schedulerService;
        }

        public void AddOrUpdateTrigger(FreeWorkDay freeWorkDay)
        {
            AddStartTrigger(freeWorkDay);
            AddEndTrigger(freeWorkDay);
        }

        public void RemoveTrigger(FreeWorkDay freeWorkDay)
        {
            // These identifiers must match the ones built in AddStartTrigger and AddEndTrigger, or
            // the jobs stay scheduled.
            _schedulerService.UnscheduleJob(TriggerPrefixStart + freeWorkDay.Id.ToString("N"));
            _schedulerService.UnscheduleJob(TriggerPrefixEnd + freeWorkDay.Id.ToString("N"));
        }

        private void AddEndTrigger(FreeWorkDay freeWorkDay)
        {
            var jobKey = new FreeWorkDayEndedJobKey(TriggerPrefixEnd + freeWorkDay.Id.ToString("N"));
            // The job data holds the id in the default hyphenated form, while the key uses the
            // 32-digit "N" form.
            var data = new Dictionary<string, object>
            {
                ["FreeWorkDayId"] = freeWorkDay.Id.ToString()
            };
            _schedulerService.ScheduleSimpleJob<FreeWorkDayEndedJob>(jobKey, freeWorkDay.EndDate, data);
        }

        private void AddStartTrigger(FreeWorkDay freeWorkDay)
        {
            var jobKey = new FreeWorkDayStartedJobKey(TriggerPrefixStart + freeWorkDay.Id.ToString("N"));
            var data = new Dictionary<string, object>
            {
                ["FreeWorkDayId"] = freeWorkDay.Id.ToString()
            };
            _schedulerService.ScheduleSimpleJob<FreeWorkDayStartedJob>(jobKey, freeWorkDay.StartDate, data);
        }
    }
}
