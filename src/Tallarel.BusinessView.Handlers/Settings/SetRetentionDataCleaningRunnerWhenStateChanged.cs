/*
 * Follows the DataRetentionEnabled setting by deleting or scheduling the
 * RetentionDataCleaningRunner cron job under DataRetentionJobKey. Changes to any other key,
 * including the retention time, return without touching the scheduler.
 */
using Tallarel.BusinessView.Handlers.Jobs;
using Tallarel.BusinessView.Scheduler;
using Tallarel.BusinessView.Settings;
using Tallarel.BusinessView.Settings.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.Settings
{
    public class SetRetentionDataCleaningRunnerWhenStateChanged : IHandle<SettingsValueChanged>
    {
        private readonly IDBSchedulerService _dbSchedulerService;

        public SetRetentionDataCleaningRunnerWhenStateChanged(IDBSchedulerService dbSchedulerService)
        {
            _dbSchedulerService = dbSchedulerService;
        }

        public void Handle(SettingsValueChanged domainEvent)
        {
            if (domainEvent.SettingsKey != SettingsKey.DataRetentionEnabled)
            {
                return;
            }

            // Unlike the productivity alert handler, neither branch checks IsScheduledCronJob
            // first, so what a repeated value does depends on the scheduler service.
            if (!(bool)domainEvent.NewValue)
            {
                _dbSchedulerService.DeleteScheduleCronJob<RetentionDataCleaningRunner>(new DataRetentionJobKey());
            }
            else
            {
                _dbSchedulerService.ScheduleCronJob<RetentionDataCleaningRunner>(new DataRetentionJobKey());
            }
        }
    }
}
