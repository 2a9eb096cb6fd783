/*
 * Creates a Quartz scheduler that gets job instances from the injected factory, schedules one
 * cron-triggered job per injected IJob type, and starts it. Start must run before any job fires.
 * Dispose shuts the scheduler down only if it was started. Each job type must be a closed generic
 * with a single type argument, the runner, and the config provider supplies that runner's cron
 * expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quartz;
using Quartz.Impl;
using Quartz.Spi;
using Castle.Windsor;
using Tallarel.Helpdesk.DomainCore;

namespace Tallarel.Helpdesk.Scheduler
{
    public class SchedulerService : IDisposable
    {
        private readonly IRunnerConfigProvider _configProvider;
        private readonly IJobFactory _factory;
        private IScheduler _scheduler;
        private readonly IEnumerable<Type> _jobTypes;

        public SchedulerService(IRunnerConfigProvider configProvider, IJobFactory factory, IEnumerable<IJob> jobs)
        {
            _configProvider = configProvider;
            _factory = factory;
            // This is lazy LINQ, so the types are read from the injected jobs only when
            // RegisterJobs enumerates them.
            _jobTypes = jobs.Select(j => j.GetType());
        }

        public void Start()
        {
            _scheduler = new StdSchedulerFactory().GetScheduler();
            // This is set before any job is scheduled, so Quartz asks the container-backed factory
            // for each instance when a trigger fires.
            _scheduler.JobFactory = _factory;

            RegisterJobs();

            _scheduler.Start();
        }

        public void Dispose()
        {
            if (_scheduler != null && _scheduler.IsStarted)
            {
                _scheduler.Shutdown();
            }
        }

        private void RegisterJobs()
        {
            foreach (var jobType in _jobTypes)
            {
                RegisterJob(jobType);
            }
        }

        private void RegisterJob(Type jobType)
        {
            var job = JobBuilder.Create(jobType).Build();
            // Single throws unless the job type has exactly one generic argument; for example,
            // Job<X> yields X.
            var runnerType = jobType.GenericTypeArguments.Single();
            var cron = _configProvider.Get(runnerType);
            var trigger = TriggerBuilder.Create()
                .StartNow()
                .WithCronSchedule(cron)
                .Build();
            _scheduler.ScheduleJob(job, trigger);
        }
    }
}
