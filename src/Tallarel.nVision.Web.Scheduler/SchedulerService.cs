/*
 * Builds Quartz schedulers in two ways. BaseSchedulerProvider assembles an ADO job store
 * configuration on an Npgsql data source, with the data source name, connection string and
 * optional instance name supplied by subclasses, then attaches the given job factory.
 * InMemorySchedulerService, a hosted task, gets its scheduler from an injected factory and keeps
 * only those jobs whose single generic argument implements ICronExecutable. It schedules each one
 * with a cron expression looked up by that argument type. Stop has a scheduler to shut down only
 * after Start has run.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Host;
using Quartz;
using Quartz.Impl;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Quartz.Spi;

namespace Tallarel.nVision.Web.Scheduler
{
    public interface ISchedulerProvider
    {
        IScheduler CreateScheduler();
    }

    public abstract class BaseSchedulerProvider : ISchedulerProvider
    {
        protected readonly IJobFactory _jobFactory;

        protected BaseSchedulerProvider(IJobFactory jobFactory)
        {
            _jobFactory = jobFactory;
        }

        public IScheduler CreateScheduler()
        {
            // Blocks on the async factory call; each call builds a scheduler from these
            // properties, with the job factory set before the caller can start it. The job
            // store's tables are made first, as the scheduler checks them.
            QuartzTables.Create(_quartzConnectionString);
            var scheduler = new StdSchedulerFactory(GetProperties()).GetScheduler().Result;
            scheduler.JobFactory = _jobFactory;
            return scheduler;
        }

        protected abstract string _dataSourceName { get; }
        protected abstract string _quartzConnectionString { get; }
        protected abstract string _schedulerName { get; }

        private NameValueCollection GetProperties()
        {
            // The data source name is spliced into the keys, so a name of main gives
            // quartz.dataSource.main.connectionString, and jobStore.dataSource points back at it.
            // A single pool thread means jobs run one at a time.
            var props = new NameValueCollection()
            {
                // Job store settings
                { "quartz.jobStore.type", "Quartz.Impl.AdoJobStore.JobStoreTX, Quartz" },
                { "quartz.jobStore.useProperties", "false" },
                { "quartz.dataSource."+ _dataSourceName +".connectionString", _quartzConnectionString },
                { "quartz.dataSource."+ _dataSourceName +".provider", "Npgsql" },
                { "quartz.jobStore.dataSource", _dataSourceName },

                // Scheduler settings
                { "quartz.threadPool.threadCount", "1" },
                { "quartz.serializer.type", "binary" }
            };

            // A null or empty name leaves the instance name unset in the properties.
            if (!string.IsNullOrEmpty(_schedulerName))
            {
                props.Add("quartz.scheduler.instanceName", _schedulerName);
            }

            return props;
        }
    }

    public interface IRunnerConfigProvider
    {
        string Get(Type runnerType);
    }

	public class InMemorySchedulerService : TaskHostDisposable
    {
		private static int _cnt = 0;
	    protected readonly IRunnerConfigProvider _configProvider;
		protected readonly IJobFactory _factory;
        protected readonly IEnumerable<Type> _jobTypes;
        protected readonly ISchedulerFactory _schedulerFactory;
        protected IScheduler _scheduler;

        /// <summary>
        /// Stays false until Start has assigned and started a scheduler.
        /// </summary>
        public override bool IsRunning => _scheduler != null && _scheduler.IsStarted;

	    public InMemorySchedulerService(IRunnerConfigProvider configProvider, IJobFactory factory, IEnumerable<IJob> jobs, ISchedulerFactory schedulerFactory)
		{
            _configProvider = configProvider;
			_factory = factory;
			// The query is deferred, so it runs when RegisterJobs enumerates it, not here.
			// Single() throws there for any job type with zero or several generic arguments.
			_jobTypes = jobs.Select(j => j.GetType()).Where(t => t.GenericTypeArguments.Single().GetInterfaces().Contains(typeof(ICronExecutable)));
            _schedulerFactory = schedulerFactory;
		}

		public override void Start()
		{
            // Blocks on the async call. The job factory is set before any job is scheduled, so
            // jobs are created through it.
            _scheduler = _schedulerFactory.GetScheduler().Result;
            _scheduler.JobFactory = _factory;
            // Jobs and triggers are registered before Start, so the scheduler has them all from
            // the moment it starts firing.
            RegisterJobs();
            _scheduler.Start();
		}

		protected virtual void RegisterJob(Type jobType)
		{
			var job = JobBuilder.Create(jobType).Build();
			// The cron is keyed by the generic argument, not the job type: a job Runner<X> looks
			// up X.
			var cron = _configProvider.Get(jobType.GenericTypeArguments.Single());
			// StartNow combined with a cron schedule means the first fire is the next cron match
			// after now.
			var trigger = TriggerBuilder.Create()
				.StartNow()
				.WithCronSchedule(cron)
                .Build();
			_scheduler.ScheduleJob(job, trigger);
		}

	    private void RegisterJobs()
		{
            foreach (var jobType in _jobTypes)
			{
			    RegisterJob(jobType);
			}
		}

		/// <summary>
		/// This is an iterator, so nothing happens until the caller enumerates it. It yields one
		/// shutdown task, or none if the scheduler was never started.
		/// </summary>
		public override IEnumerable<Task> Stop()
		{
			if (_scheduler != null && _scheduler.IsStarted)
				yield return _scheduler.Shutdown();
		}
	}
}
