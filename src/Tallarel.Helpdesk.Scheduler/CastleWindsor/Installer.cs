using System;
using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Quartz;
using Quartz.Spi;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Scheduler;

namespace Tallarel.Helpdesk.Scheduler.CastleWindsor
{
    /// <summary>
    /// The Helpdesk's two schedulers: the database one for the one-off service level agreement
    /// jobs and the in-memory one for the cron runners. Runs after the executables are
    /// registered: each becomes a Job&lt;T&gt;, also served as IJob.
    /// </summary>
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IJobFactory>().ImplementedBy<WindsorJobFactory>(),
                Component.For<ISchedulerProvider>().ImplementedBy<SchedulerProvider>(),
                Component.For<IDBSchedulerService>().ImplementedBy<DBSchedulerService>(),
                Component.For<InMemorySchedulerService>());

            // The cron runners are served as ICronExecutable, the one-off jobs as IExecutable.
            RegisterExecutablesAsJobs(container, container.Kernel
                .GetHandlers(typeof(IExecutable))
                .Concat(container.Kernel.GetHandlers(typeof(ICronExecutable)))
                .Select(h => h.ComponentModel.Implementation)
                .Distinct());
        }

        private void RegisterExecutablesAsJobs(IWindsorContainer container, IEnumerable<Type> executableTypes)
        {
            foreach (var executableType in executableTypes)
            {
                var jobType = typeof(Job<>).MakeGenericType(executableType);
                container.Register(Component.For(jobType, typeof(IJob))
                    .ImplementedBy(jobType)
                    .Named("job_" + executableType.Name)
                    .LifestyleTransient());
            }
        }
    }
}
