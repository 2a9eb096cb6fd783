/*
 * Registers the handler jobs in Castle Windsor: a runner config provider, a Quartz scheduler
 * factory built by a factory method, each IExecutable class found beside two marker types, and the
 * automation executor wrapper.
 */
namespace Tallarel.Helpdesk.Handlers.CastleWindsor
{
    using Tallarel.Helpdesk.Handlers.Jobs;
    using Tallarel.Helpdesk.ServiceLevelAgreements.Jobs;
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;
    using Quartz;

    /// <summary>
    /// Registers the scheduler plumbing and every IExecutable job of the runners' and the service
    /// level agreement jobs' namespaces (both are in the service's one assembly).
    /// </summary>
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Each job is registered under its own class and under IExecutable, and is named by
            // its short class name, so class names must stay unique across both namespaces,
            // because Windsor rejects a second component with a taken name. Only classes directly
            // in a marker's namespace are picked up, not its sub-namespaces. Scoped components
            // need an open scope to be resolved.
            container.Register(
                Component.For<nVision.Web.Scheduler.IRunnerConfigProvider>()
                    .ImplementedBy<RunnerConfigProvider>(),
                Component.For<ISchedulerFactory>()
                    .UsingFactoryMethod(k => SchedulerFactoryFactory.GetFactory(), false),
                Classes.FromAssembly(typeof(AutomationsRunner).Assembly)
                    .BasedOn<nVision.Web.DomainCore.IExecutable>()
                    .If(Component.IsInSameNamespaceAs<AutomationsRunner>())
                    .WithServiceSelf()
                    .WithServiceFromInterface(typeof(nVision.Web.DomainCore.IExecutable))
                    .Configure(r => r.Named(r.Implementation.Name))
                    .LifestyleScoped(),
                Classes.FromAssembly(typeof(MetricOverRunJob).Assembly)
                    .BasedOn<nVision.Web.DomainCore.IExecutable>()
                    .If(Component.IsInSameNamespaceAs<MetricOverRunJob>())
                    .WithServiceSelf()
                    .WithServiceFromInterface(typeof(nVision.Web.DomainCore.IExecutable))
                    .Configure(r => r.Named(r.Implementation.Name))
                    .LifestyleScoped(),
                Component.For<AutomationsRunner.AutomationExecutorWrapper>().LifestyleScoped());
        }
    }
}
