/*
 * Keeps the cron job for ProductivityAlertsRunner in step with the DailyProductivityAlert setting:
 * turning the setting off removes the scheduled job, and turning it on schedules the job. Each
 * branch first asks the scheduler whether a job with ProductivityAlertsJobKey exists, so repeated
 * events with the same value leave the schedule unchanged.
 */
using Tallarel.BusinessView.Handlers.Jobs;
using Tallarel.BusinessView.Scheduler;
using Tallarel.BusinessView.Settings;
using Tallarel.BusinessView.Settings.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.Settings
{
    public class SetProductivityAlertsRunnerSchedulerWhenAlertsStateChanged : IHandle<SettingsValueChanged>
    {
        private readonly IDBSchedulerService _dbSchedulerService;

        public SetProductivityAlertsRunnerSchedulerWhenAlertsStateChanged(IDBSchedulerService dbSchedulerService)
        {
            _dbSchedulerService = dbSchedulerService;
        }

        public void Handle(SettingsValueChanged domainEvent)
        {
            if (domainEvent.SettingsKey != SettingsKey.DailyProductivityAlert)
            {
                return;
            }

            // Every other key has already returned above. This value must be a boxed bool, or the
            // cast throws.
            if (!(bool)domainEvent.NewValue)  
            {
                if (_dbSchedulerService.IsScheduledCronJob(new ProductivityAlertsJobKey()))
                {
                    _dbSchedulerService.DeleteScheduleCronJob<ProductivityAlertsRunner>(new ProductivityAlertsJobKey());
                }
            }
            else
            {
                if (!_dbSchedulerService.IsScheduledCronJob(new ProductivityAlertsJobKey()))
                {
                    _dbSchedulerService.ScheduleCronJob<ProductivityAlertsRunner>(new ProductivityAlertsJobKey());
                }
            }
            
        }
    }
}
