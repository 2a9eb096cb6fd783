/*
 * Schedules, checks and removes cron-driven Quartz jobs named by JobKey identifiers in the DEFAULT
 * group, and starts and stops the scheduler as a hosted task. Each public method gets a scheduler
 * from the provider and blocks on Quartz's asynchronous calls. The job class is the Job<T>
 * registration matched to the requested executable, and its cron expression comes from the runner
 * config, looked up by the executable type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.nVision.Web.Scheduler;
using Quartz;
using Quartz.Impl.Matchers;

using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Host;

namespace Tallarel.BusinessView.Scheduler
{
    public class DBSchedulerService : TaskHostDisposable, IDBSchedulerService
    {
        private readonly ISchedulerProvider _schedulerProvider;
        private readonly IRunnerConfigProvider _configProvider;
        private readonly IEnumerable<Type> _jobTypes;
        private IScheduler _scheduler;

        public DBSchedulerService(ISchedulerProvider schedulerProvider, IRunnerConfigProvider configProvider, IEnumerable<IJob> jobs)
        {
            _schedulerProvider = schedulerProvider;
            _configProvider = configProvider;
            // Keeps only job types whose single generic argument implements ICronExecutable. The
            // query is deferred, so it is evaluated again each time it is enumerated.
            _jobTypes = jobs.Select(j => j.GetType()).Where(t => t.GenericTypeArguments.Single().GetInterfaces().Contains(typeof(ICronExecutable)));
        }

        public void DeleteScheduleCronJob<TJob>(JobKey key)
        {
            _scheduler = _schedulerProvider.CreateScheduler();

            // A Quartz JobKey built without a group falls into DEFAULT. With the shown keys the
            // name equals Identifier, so the pause and the delete target the same job.
            _scheduler.PauseJob(new Quartz.JobKey(key.JobType.ToString()))
                .ContinueWith(t =>
                {
                    _scheduler.DeleteJob(new Quartz.JobKey(key.Identifier, "DEFAULT")).Wait();
                })
                .Wait();
        }

        public override bool IsRunning => _scheduler != null && _scheduler.IsStarted;

        public bool IsScheduledCronJob(JobKey key)
        {
            return _schedulerProvider.CreateScheduler()
                .GetJobKeys(GroupMatcher<Quartz.JobKey>.GroupEquals("DEFAULT")).Result
                .Any(g => g.Group == "DEFAULT" && g.Name == key.Identifier);
        }

        public void ScheduleCronJob<TJob>(JobKey key) where TJob : IExecutable
        {
            _scheduler = _schedulerProvider.CreateScheduler();

            // Picks the Job<T> type closed over TJob; for example, ScheduleCronJob<Foo> picks
            // Job<Foo>.
            var type = _jobTypes.FirstOrDefault(t => t.GenericTypeArguments != null && t.GenericTypeArguments.Any(g => g == typeof(TJob)));
            var job = JobBuilder.Create(type)
                .WithIdentity(new Quartz.JobKey(key.Identifier, "DEFAULT"))
                .Build();

            var cronSchedule = _configProvider.Get(type.GenericTypeArguments.Single());
            var trigger = TriggerBuilder.Create()
                .StartNow()
                .WithCronSchedule(cronSchedule)
                .Build();

            _scheduler.ScheduleJob(job, trigger)
                .Wait();
        }

        public override void Start()
        {
            _scheduler = _schedulerProvider.CreateScheduler();

            _scheduler.Start()
                .Wait();
        }

        public override IEnumerable<Task> Stop()
        {
            if (_scheduler == null || !_scheduler.IsStarted)
            {
                // Yields no task when the scheduler was never created or not started. The iterator
                // body runs only when the caller enumerates the result.
                yield break;
            }

            yield return _scheduler.Shutdown();
        }
    }
}
