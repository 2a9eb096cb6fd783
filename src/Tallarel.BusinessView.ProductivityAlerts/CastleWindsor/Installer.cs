/*
 * Registers the productivity alert repository and service with the Windsor container, each
 * resolving to its concrete class. Both are scoped, so the service and the repository injected
 * into it share one instance per container scope.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.ProductivityAlerts.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IUserProductivityAlertsRepository>()
                    .ImplementedBy<UserProductivityAlertsRepository>()
                    .LifestyleScoped());

            container.Register(
                Component.For<IUserProductivityAlertsService>()
                    .ImplementedBy<UserProductivityAlertsService>()
                    .LifestyleScoped());
        }
    }

}
