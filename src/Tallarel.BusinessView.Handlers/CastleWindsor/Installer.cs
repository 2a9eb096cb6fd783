/*
 * Registers the scheduler's runner configuration provider and every IExecutable class in this
 * assembly with the Windsor container, so jobs can be resolved by concrete type, by interface, or
 * by class name.
 */
using Tallarel.BusinessView.Handlers.Jobs;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Scheduler;
using Castle.MicroKernel.Registration;

namespace Tallarel.BusinessView.Handlers.CastleWindsor
{
	public class Installer : IWindsorInstaller
	{
		public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
		{
			container.Register(
				Component
					.For<IRunnerConfigProvider>()
					.ImplementedBy<RunnerConfigProvider>()
				);

			// Any new job class in this assembly that implements IExecutable is picked up here
			// with no extra registration.
			container.Register(
				Classes
					.FromAssembly(typeof(ProductivityAlertsRunner).Assembly)
					.BasedOn<IExecutable>()
					.WithServiceSelf()
					.WithServiceFromInterface(typeof(IExecutable))
					.Configure(r => r.Named(r.Implementation.Name))
					.LifestyleScoped()
				);
		}
	}
}
