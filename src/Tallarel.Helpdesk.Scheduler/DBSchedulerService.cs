using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Quartz;
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Host;
using Tallarel.nVision.Web.Scheduler;

namespace Tallarel.Helpdesk.Scheduler
{
    /// <summary>
    /// Keeps the Helpdesk's Quartz scheduler on the database job store: one-off jobs planned for a
    /// date, each run through Job&lt;TJob&gt; with its stored data.
    /// </summary>
    public class DBSchedulerService : TaskHostDisposable, IDBSchedulerService
    {
        private const string Group = "DEFAULT";
        private readonly ISchedulerProvider _schedulerProvider;
        private readonly IDbSchedulerConfig _config;
        private readonly IRdbmsConfig _rdbmsConfig;
        private IScheduler _scheduler;

        public DBSchedulerService(ISchedulerProvider schedulerProvider, IDbSchedulerConfig config, IRdbmsConfig rdbmsConfig)
        {
            _schedulerProvider = schedulerProvider;
            _config = config;
            _rdbmsConfig = rdbmsConfig;
        }

        public override bool IsRunning => _scheduler != null && _scheduler.IsStarted;

        public void ScheduleSimpleJob<TJob>(JobKey key, DateTime date, IDictionary<string, object> data)
            where TJob : IExecutable
        {
            var job = JobBuilder.Create<Job<TJob>>()
                .WithIdentity(key.Identifier, Group)
                .UsingJobData(new JobDataMap(data))
                .Build();
            var trigger = TriggerBuilder.Create()
                .WithIdentity(key.Identifier, Group)
                .ForJob(job)
                .StartAt(DateTime.SpecifyKind(date, DateTimeKind.Utc))
                .WithPriority(GetPriority(key.JobType))
                .Build();

            // Replacing keeps one job per key: scheduling the same key again moves its date.
            Scheduler().ScheduleJob(job, new[] { trigger }, true).Wait();
        }

        public void UnscheduleJob(string identifier)
        {
            Scheduler().UnscheduleJob(new TriggerKey(identifier, Group)).Wait();
        }

        public override void Start()
        {
            Scheduler().Start().Wait();
        }

        public override IEnumerable<Task> Stop()
        {
            if (_scheduler == null || !_scheduler.IsStarted)
            {
                yield break;
            }

            yield return _scheduler.Shutdown();
        }

        /// <summary>
        /// One scheduler, made on first use (its provider makes the job store's tables first). Jobs
        /// planned before the start are stored and fire once it runs.
        /// </summary>
        private IScheduler Scheduler()
        {
            if (_scheduler == null)
            {
                _scheduler = _schedulerProvider.CreateScheduler();
            }

            return _scheduler;
        }

        private int GetPriority(JobType jobType)
        {
            switch (jobType)
            {
                case JobType.MetricOverRun:
                    return _config.MetricOverRunJobPriority;
                case JobType.FreeWorkDayStarted:
                    return _config.FreeWorkDayStartedJobPriority;
                case JobType.FreeWorkDayEnded:
                    return _config.FreeWorkDayEndedJobPriority;
                case JobType.WorkingWeekDayStarted:
                    return _config.WeekWorkDayStartedJobPriority;
                case JobType.WorkingWeekDayEnded:
                    return _config.WeekWorkDayEndedJobPriority;
                default:
                    throw new ArgumentOutOfRangeException(nameof(jobType), jobType, null);
            }
        }
    }
}
