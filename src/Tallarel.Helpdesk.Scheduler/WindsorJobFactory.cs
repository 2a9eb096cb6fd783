/*
 * Lets Quartz get job instances from the Windsor container by resolving the job detail's type when
 * a trigger fires, then releases each instance back to the container when the job finishes.
 */
using Quartz;
using Quartz.Spi;

namespace Tallarel.Helpdesk.Scheduler
{
    public class WindsorJobFactory : IJobFactory
    {
        private readonly Castle.Windsor.IWindsorContainer _container;

        public WindsorJobFactory(Castle.Windsor.IWindsorContainer container)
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
