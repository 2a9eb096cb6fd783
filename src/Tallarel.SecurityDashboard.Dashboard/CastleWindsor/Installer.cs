/*
 * Registers the dashboard module's services, repositories and helpers with a Castle Windsor
 * container, mapping each interface to one implementation class. Windsor runs Install when this
 * installer is handed to the container, and each registration then resolves through that
 * container.
 */
using Tallarel.SecurityDashboard.Dashboard.Helpers;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.SecurityDashboard.Dashboard.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // The scoped lifestyle gives one instance per active Windsor scope, so resolving these
            // components while no scope is open fails.
            container.Register(Component.For<IDashboardService>()
                .ImplementedBy<DashboardService>()
                .LifestyleScoped());
            
            container.Register(Component.For<IDashboardRepository>()
                .ImplementedBy<DashboardRepository>()
                .LifestyleScoped());

            container.Register(Component.For<IWidgetRepository>()
                .ImplementedBy<WidgetRepository>()
                .LifestyleScoped());
            
            container.Register(Component.For<IShareDashboardRepository>()
                .ImplementedBy<ShareDashboardRepository>()
                .LifestyleScoped());

            // No lifestyle is set here, so Windsor's default singleton lifestyle applies and every
            // scope shares one DashboardHelper.
            container.Register(Component.For<DashboardHelper>());

            container.Register(Component.For<ILicenseRefreshService>()
                .ImplementedBy<LicenseRefreshService>()
                .LifestyleScoped());

            container.Register(Component.For<IPasswordService>()
                .ImplementedBy<PasswordService>()
                .LifestyleScoped());

            container.Register(Component.For<ISharedDashboardAuthenticationService>()
                .ImplementedBy<SharedDashboardAuthenticationService>()
                .LifestyleScoped());
        }
    }
}
