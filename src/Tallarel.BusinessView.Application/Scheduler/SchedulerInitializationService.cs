/*
 * Brings the scheduled cron jobs in line with current application settings. Initialize handles
 * productivity alerts first, then data retention. For each job it reads the settings and checks
 * whether the job is already scheduled. It schedules the job when it is required but absent, and
 * deletes it when it is present but not required. A job already in the desired state is left
 * untouched, so repeated calls are harmless.
 */
namespace Tallarel.BusinessView.Application.Scheduler
{
    using Tallarel.BusinessView.Handlers.Jobs;
    using Tallarel.BusinessView.Scheduler;
    using Tallarel.BusinessView.Settings;

    public class SchedulerInitializationService : ISchedulerInitializationService
    {
        private readonly IApplicationSettingsService _applicationSettingsService;
        private readonly IDBSchedulerService _dbSchedulerService;

        public SchedulerInitializationService(IApplicationSettingsService applicationSettingsService, IDBSchedulerService dbSchedulerService)
        {
            _applicationSettingsService = applicationSettingsService;
            _dbSchedulerService = dbSchedulerService;
        }
        /// <summary>
        /// Any exception from the productivity alerts step propagates, so the data cleaner step is
        /// skipped in that case.
        /// </summary>
        public void Initialize()
        {
            InitializeProductivityAlerts();
            InitializeDataCleaner();
        }

        private void InitializeDataCleaner()
        {
            IDataRetentionSettings dataRetentionSettings = _applicationSettingsService.GetDataRetentionSettings();
            DataRetentionJobKey dataRetentionJobKey = new DataRetentionJobKey();
            // This one existence check drives both the delete and the create branch, so neither
            // branch runs twice.
            bool dataRetentionJobExists = _dbSchedulerService.IsScheduledCronJob(dataRetentionJobKey);

            if (!dataRetentionSettings.DataRetentionEnabled)
            {
                if (dataRetentionJobExists)
                    _dbSchedulerService.DeleteScheduleCronJob<RetentionDataCleaningRunner>(dataRetentionJobKey);
                return;
            }

            if (!dataRetentionJobExists)
                _dbSchedulerService.ScheduleCronJob<RetentionDataCleaningRunner>(new DataRetentionJobKey());
        }

        private void InitializeProductivityAlerts()
        {
            IProductivityAlertsSettings productivityAlertsSettings = _applicationSettingsService.GetProductivityAlertSettings();

            // Example: DailyProductivityAlert true, UnProductiveAlertEnabled false,
            // ProductivityAlertEnabled true gives a required job. With DailyProductivityAlert
            // false, no job is required, whatever the other two flags say.
            bool shouldHaveScheduledProductivityNotificationsJob = productivityAlertsSettings.DailyProductivityAlert
                && (productivityAlertsSettings.UnProductiveAlertEnabled || productivityAlertsSettings.ProductivityAlertEnabled);
            ProductivityAlertsJobKey productivityAlertsJobKey = new ProductivityAlertsJobKey();
            bool scheduledProductivityNotificationsJobExists = _dbSchedulerService.IsScheduledCronJob(productivityAlertsJobKey);

            // When no job is required, any leftover job is deleted so disabled alerts stop firing.
            if (!shouldHaveScheduledProductivityNotificationsJob)
            {
                if (scheduledProductivityNotificationsJobExists)
                    _dbSchedulerService.DeleteScheduleCronJob<ProductivityAlertsRunner>(productivityAlertsJobKey);
                return;
            }

            if (!scheduledProductivityNotificationsJobExists)
                _dbSchedulerService.ScheduleCronJob<ProductivityAlertsRunner>(productivityAlertsJobKey);
        }
    }
}
