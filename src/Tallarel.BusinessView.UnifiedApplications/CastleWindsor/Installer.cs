/*
 * Registers three services with Castle Windsor, each mapping an interface to a single
 * implementation: the user-details adapter, the application statistics service and the unified
 * applications service. All three use the scoped lifestyle, so one instance is shared within each
 * container scope and released when that scope ends.
 */
using Tallarel.BusinessView.Users.RemoteModuleAdapters;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.UnifiedApplications.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IUserDetailsService>()
                    .ImplementedBy<UserDetailsService>()
                    .LifestyleScoped());

            container.Register(
                Component.For<IUnifiedApplicationStatisticsService>()
                    .ImplementedBy<UnifiedApplicationStatisticsService>()
                    .LifestyleScoped());

            container.Register(
                Component.For<IUnifiedApplicationsService>()
                    .ImplementedBy<UnifiedApplicationsService>()
                    .LifestyleScoped());
        }
    }
}
