/*
 * Supplies BusinessView settings from appSettings, reading each key on every access and using a
 * fixed default when it is absent. BvConfig covers scheduler cron triggers and instance identity,
 * and BvRdbmsConfig adds the BusinessView schema to the shared database settings.
 */
using System.Configuration;
using Tallarel.BusinessView.Handlers.Jobs;
using Tallarel.BusinessView.Model.Implementation.Settings;
using Tallarel.BusinessView.RestApiHost;
using Tallarel.BusinessView.Utils;
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.nVision.Web.Configuration.BusinessView
{
    public class BvConfig : ACommonConfig, IEventBusConfig, ISchedulerConfig, IBVRestApiHostConfig, IInstanceConfig
    {
        /// <summary>
        /// Cron strings put seconds first, so this default fires daily at 01:00:00 and the alerts
        /// default fires at 07:00:00.
        /// </summary>
        public string DataRetentionCleanerCronExpression { get { return ConfigurationManager.AppSettings["DataRetentionCleaner_CronTriggerExpression"] ?? "0 0 1 * * ?"; } }

        public string ProductivityAlertsRunnerCronExpression { get {  return ConfigurationManager.AppSettings["ProductivityAlerts_CronTriggerExpression"] ?? "0 0 7 * * ?"; } }

        public string InstanceId => ConfigurationManager.AppSettings["InstanceId"] ?? "SmartTimeInstance";
    }

    public class BvRdbmsConfig : RdbmsConfig, IRdbmsConfig
    {
        public string DefaultSchema { get { return Tallarel.BusinessView.DataContext.Config.DefaultSchema; } }
    }
}
