/*
 * Registers the Quartz job factory and the scheduler service in the Windsor container, then wraps
 * each IExecutable implementation in a closed Job<T> and registers it as a Quartz IJob. Only
 * IExecutable handlers already in the kernel when Install runs are picked up, so those components
 * must be registered before this installer runs.
 */
using System;
using System.Linq;
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Quartz.Spi;

namespace Tallarel.Helpdesk.Scheduler
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IJobFactory>().ImplementedBy<WindsorJobFactory>());
            container.Register(Component.For<SchedulerService>());

            // Dynamically register each executable as a job
            RegisterExecutablesAsJobs(container, container.Kernel
                .GetHandlers(typeof(IExecutable))
                .Select(h => h.ComponentModel.Implementation));
        }

        private void RegisterExecutablesAsJobs(IWindsorContainer container, System.Collections.Generic.IEnumerable<Type> executableTypes)
        {
            var jobBaseType = typeof(Job<>);
            foreach (var type in executableTypes)
            {
                var genericType = jobBaseType.MakeGenericType(type);
                // The component name comes from the short type name, so two executables that share
                // a name in different namespaces produce the same component name.
                container.Register(Component.For(genericType, typeof(Quartz.IJob))
                    .ImplementedBy(genericType)
                    .Named($"job_{type.Name}"));
            }
        }
    }
}
