/*
 * Registers the data layer with Castle Windsor: the data context, the seeder, the migration
 * service and the cache service. It then resolves the connection string updater and runs it during
 * installation.
 */
using Tallarel.Helpdesk.DataContext.Cache;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.DataContext
{
	public class Installer : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
            // Each context is built by the factory method with the resolved ICultureContext. The
            // scoped lifestyle gives one context per scope, so scoped components resolved in the
            // same scope share it.
            container.Register(
			    Classes.From(typeof(RdbmsDataContext))
				    .Where(t => true)
				    .WithServiceAllInterfaces()
				    .WithServiceSelf()
			        .Configure(c => c.UsingFactoryMethod(input => new RdbmsDataContext(input.Resolve<ICultureContext>())))
				    .LifestyleScoped());

			container.Register(
				Component.For<ConnectionStringUpdater>());

			container.Register(
				Component.For<HelpdeskDbInitializer>().LifestyleScoped());

			container.Register(
				Component.For<MigrationService>());

			container.Register(
				Component.For<ICacheService>().ImplementedBy<CacheService>().LifestyleScoped());

			// This runs inside Install, so ConnectionStringUpdater and its dependencies must
			// already be registered at this point.
			container.Resolve<ConnectionStringUpdater>().UpdateConnectionString();
		}
	}
}
