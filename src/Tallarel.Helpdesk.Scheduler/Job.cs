using System.Linq;
using System.Threading.Tasks;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using Quartz;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Scheduler
{
    /// <summary>
    /// Runs one executable in its own container scope, as a background job. An executable that
    /// holds job data gets the job's stored data and the scheduled fire time first.
    /// </summary>
    [DisallowConcurrentExecution]
    public class Job<TExecutable> : IJob
        where TExecutable : IExecutable
    {
        private const string FireTimeKey = "ScheduledFireTimeUtc";
        private readonly IWindsorContainer _container;

        public Job(IWindsorContainer container)
        {
            _container = container;
        }

        public Task Execute(IJobExecutionContext context)
        {
            using (_container.BeginScope())
            {
                _container.Resolve<IOriginCoreContext>().SetJob();
                var executable = _container.Resolve<TExecutable>();
                if (executable is IJobDataContainer dataContainer)
                {
                    dataContainer.Data = context.MergedJobDataMap.ToDictionary(p => p.Key, p => p.Value);
                    if (context.ScheduledFireTimeUtc.HasValue)
                    {
                        dataContainer.Data[FireTimeKey] = context.ScheduledFireTimeUtc.Value.UtcDateTime;
                    }
                }

                executable.Execute();
                return Task.CompletedTask;
            }
        }
    }
}
