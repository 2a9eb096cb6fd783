/*
 * Registers the ticket-visibility repositories, services, filter builder and compare service with
 * a Castle Windsor container, mapping each interface to one concrete class. All six registrations
 * use the scoped lifestyle. Within one container scope, every component that resolves an interface
 * gets the same instance, and a new scope yields new instances.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.CastleWindsor
{
    #pragma warning disable 1591
    public class Installer : IWindsorInstaller
    {
        #region Члены IWindsorInstaller
        /// <summary>
        /// Регистрирует компоненты.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Windsor refuses to resolve scoped components when no scope is open, so callers must
            // begin a scope before resolving any of these services.
            container.Register(
                Component.For<IDefaultTicketVisibilitySettingsRepository>().ImplementedBy<DefaultTicketVisibilitySettingsRepository>().LifestyleScoped()
            );
            container.Register(
              Component.For<ITicketVisibilityConditionsRepository>().ImplementedBy<TicketVisibilityConditionsRepository>().LifestyleScoped()
            );
            container.Register(
                Component.For<IUserTicketVisibilitySettingsRepository>().ImplementedBy<UserTicketVisibilitySettingsRepository>().LifestyleScoped()
            );
            container.Register(
                Component.For<IUserTicketVisibilitySettingsService>().ImplementedBy<UserTicketVisibilitySettingsService>().LifestyleScoped()
            );
            container.Register(
                Component.For<ITicketVisibilityLimitationFilterBuilder>().ImplementedBy<TicketVisibilityLimitationFilterBuilder>().LifestyleScoped()
            );
            container.Register(
                Component.For<IUserTicketVisibilitySettingsCompareService>().ImplementedBy<UserTicketVisibilitySettingsCompareService>().LifestyleScoped()
            );
        }
        #endregion
    }
    #pragma warning restore 1591
}
