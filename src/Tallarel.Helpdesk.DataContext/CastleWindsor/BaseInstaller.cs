/*
 * Registers the helpdesk data context and its migration service with a Castle Windsor container;
 * the derived installer adds four data initializers on top. The data context is exposed under all
 * its interfaces and its own type, built by a factory from the resolved culture context, database
 * config and origin context, with one instance per scope. The migration service is a new instance
 * per resolve. The derived installer runs the base registrations first.
 */
using System.Data.Entity;
using System.Data.Entity.Migrations;
using Tallarel.Core.DataContext;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.HelpDesk.Domain;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.MicroKernel.SubSystems.Configuration;
using System.Linq;

namespace Tallarel.Helpdesk.DataContext.CastleWindsor
{
	public class BaseInstaller : IWindsorInstaller
	{
		public virtual void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// The factory method replaces Windsor's constructor selection, so the three services
			// passed here must be resolvable wherever the context is requested.
			container.Register(
				Classes
					.From(typeof(RdbmsDataContext))
					.Where(t => true)
					.WithServiceAllInterfaces()
					.WithServiceSelf()
					.Configure(c => c.UsingFactoryMethod(input => new RdbmsDataContext(input.Resolve<ICultureContext>(), input.Resolve<IRdbmsConfig>(), input.Resolve<IOriginContext>())))
					.LifestyleScoped()
				);
			// Transient lifestyle: each resolve of MigrationServiceBase yields a new
			// MigrationService.
			container.Register(
				Component.For<MigrationServiceBase>()
					.ImplementedBy<MigrationService>()
					.LifestyleTransient()
				);
		}
	}
	
	public class Installer : BaseInstaller
	{
		public override void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Base registrations come first, so the context and migration service are in place
			// alongside the initializers.
			base.Install(container, store);
			container.RegisterDataInitializer<DataInitializer.AnonymousTicketDataInitializer>();
			container.RegisterDataInitializer<DataInitializer.ApprovalFlowDataInitialize>();
			container.RegisterDataInitializer<DataInitializer.CustomFieldDataInitializer>();
			container.RegisterDataInitializer<DataInitializer.NotificationSettingsDataInitialize>();
		}
	}
}
