/*
 * Registers the scheduler's services with Windsor, then wraps every executable component in a
 * Quartz job. After the job factory, scheduler service and provider are registered, it collects
 * the implementation types of components exposed as IExecutable or ICronExecutable. It closes
 * Job<> over each of those types and registers the result as an IJob, so Quartz can build jobs
 * through the container and DBSchedulerService can receive them as IEnumerable<IJob>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Scheduler;
using Quartz;
using Quartz.Spi;

namespace Tallarel.BusinessView.Scheduler.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IJobFactory>().ImplementedBy<WindsorJobFactory>()
                );

            container.Register(
                Component.For<IDBSchedulerService>().ImplementedBy<DBSchedulerService>()
                );

            container.Register(
                Component.For<ISchedulerProvider>().ImplementedBy<SchedulerProvider>()
                );

            // Only components already in the container when Install runs are found here, so
            // executables must be registered before this installer runs.
            var executableHandlers = container.Kernel.GetHandlers(typeof(IExecutable));
            var cronExecutableHandlers = container.Kernel.GetHandlers(typeof(ICronExecutable));
            // A component exposing both interfaces appears twice here; Distinct registers its job
            // once, as Windsor rejects a second one under the same name.
            var jobHandlers = executableHandlers.Concat(cronExecutableHandlers);
            var executableTypes = jobHandlers.Select(h => h.ComponentModel.Implementation).Distinct();
            RegisterExecutablesAsJobs(container, executableTypes);
        }

        private void RegisterExecutablesAsJobs(IWindsorContainer container, IEnumerable<Type> executableTypes)
        {
            var openGenericJobType = typeof(Job<>);
            foreach (var executableType in executableTypes)
            {
                // For example, an executable type Foo becomes Job<Foo>, registered under the name
                // job_Foo.
                var closedGenericJobType = openGenericJobType.MakeGenericType(executableType);
                container.Register(
                    Component.For(closedGenericJobType, typeof(IJob))
                        .ImplementedBy(closedGenericJobType)
                        .Named("job_" + executableType.Name)
                    );
            }
        }
    }
}
