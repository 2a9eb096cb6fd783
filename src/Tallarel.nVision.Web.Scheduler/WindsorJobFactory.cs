/*
 * Lets Quartz create jobs through a Windsor container, resolving each one by the job detail's
 * type. Each finished job is released back to the kernel so the container can end its lifetime.
 */
using Castle.Windsor;
using Quartz;
using Quartz.Spi;

namespace Tallarel.nVision.Web.Scheduler
{
    public class WindsorJobFactory : IJobFactory
    {
        private readonly IWindsorContainer _container;

        public WindsorJobFactory(IWindsorContainer container)
        {
            _container = container;
        }

        public IJob NewJob(TriggerFiredBundle bundle, IScheduler scheduler)
        {
            return (IJob)_container.Resolve(bundle.JobDetail.JobType);
        }

        public void ReturnJob(IJob job)
        {
            _container.Kernel.ReleaseComponent(job);
        }
    }
}
