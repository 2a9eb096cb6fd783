/*
 * Maps each scheduled runner type to the cron expression that drives it. Six expressions come from
 * ISchedulerConfig, and the two file stream cleaners read app settings with built-in fallbacks.
 * All expressions are read once, at construction. Get throws a NotFoundException closed over any
 * runner type that has no entry.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.Scheduler;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    public class RunnerConfigProvider : IRunnerConfigProvider
    {
        private readonly IDictionary<Type, string> _configurations;

        public RunnerConfigProvider(ISchedulerConfig config)
        {
            // The values are captured here, so later changes to the configuration are not seen by
            // this instance.
            _configurations = new Dictionary<Type, string>
            {
                { typeof(AutomationsRunner), config.AutomationsRunnerCronExpression },
                { typeof(EventCleanerRunner), config.EventCleanerRunnerCronExpression },
                { typeof(FileCleanerRunner), config.FileCleanerRunnerCronExpression },
                { typeof(AbsenceEventWatcherRunner), config.AbsenceEventWatcherRunnerCronExpression },
                { typeof(NotificationCleanerRunner), config.NotificationCleanerRunnerCronExpression },
                { typeof(StatisticsRunner), config.StatisticsRunnerCronExpression },
                // The file stream cleaners have no key in ISchedulerConfig: pending transfers are
                // closed every minute, finished ones removed nightly after the other cleaners.
                { typeof(PendingFileStreamCleanerRunner), ConfigurationManager.AppSettings["PendingFileStreamCleanerRunner_CronTriggerExpression"] ?? "0 * * * * ?" },
                { typeof(FinishedFileStreamCleanerRunner), ConfigurationManager.AppSettings["FinishedFileStreamCleanerRunner_CronTriggerExpression"] ?? "0 0 4 * * ?" }
            };
        }

        public string Get(Type runnerType)
        {
            if (!_configurations.ContainsKey(runnerType))
            {
                // The exception's generic argument is the runner type, which is known only at run
                // time, so the exception is built by reflection.
                throw (Exception) Activator.CreateInstance(typeof(NotFoundException<>).MakeGenericType(runnerType));
            }
            return _configurations[runnerType];
        }
    }
}
