/*
 * Registers the application module's repositories, services and processing cache with a Castle
 * Windsor container. Each registration maps one interface to one concrete class.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.Applications.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Every registration here is scoped, so resolving the same interface twice within one
            // scope returns the same instance.
            container.Register(Component.For<IUserApplicationActivityUnitRepository>().ImplementedBy<UserApplicationActivityUnitRepository>().LifestyleScoped());
            container.Register(Component.For<IUserDailyApplicationActivityRepository>().ImplementedBy<UserDailyApplicationActivityRepository>().LifestyleScoped());
            container.Register(Component.For<IApplicationGridViewModelService>().ImplementedBy<ApplicationGridViewModelService>().LifestyleScoped());
            container.Register(Component.For<IApplicationRepository>().ImplementedBy<ApplicationRepository>().LifestyleScoped());
            container.Register(Component.For<IApplicationService>().ImplementedBy<ApplicationService>().LifestyleScoped());
            // The cache is scoped like the services that may use it, so each scope gets its own
            // cache instance.
            container.Register(Component.For<DomainModel.IProcessingCache>().ImplementedBy<DomainModel.ProcessingCache>().LifestyleScoped());
        }
    }
}
