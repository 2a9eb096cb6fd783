/*
 * Registers the dashboard's data-access components with the Castle Windsor container: the
 * relational data context, the dashboard database initializer and the migration service.
 */
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Tallarel.SecurityDashboard.Domain;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.SecurityDashboard.DataContext.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {

            // Install components into the container
            container.Register(Classes.From(typeof(RdbmsDataContext)).Where(t => 1 == 1).WithServiceAllInterfaces().WithServiceSelf().Configure(c => c.UsingFactoryMethod((input) => new RdbmsDataContext(input.Resolve<ICultureContext>(), input.Resolve<IRdbmsConfig>(), input.Resolve<IOriginContext>()))).LifestyleScoped());
            container.RegisterDataInitializer<SecurityDashboardDbInitializer>();
            // Transient, so every resolve yields a new MigrationService.
            container.Register(Component.For<MigrationService>().LifestyleTransient());
        }
    }
}
