/*
 * Adapts an executable to a Quartz job: each run opens a Windsor scope, marks the origin context
 * as a job, then resolves and runs the executable synchronously.
 */
using System.Threading.Tasks;
using Tallarel.nVision.Web.DomainCore;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using Quartz;
using Tallarel.Core.Domain;

namespace Tallarel.BusinessView.Scheduler
{
    /// <summary>
    /// Quartz will not run two instances that share one job key at the same time.
    /// </summary>
    [DisallowConcurrentExecution]
    public class Job<TExecutable> : IJob
        where TExecutable : IExecutable
    {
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
                _container.Resolve<TExecutable>().Execute();
                return Task.CompletedTask;
            }
        }
    }
}
