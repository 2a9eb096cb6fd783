/*
 * Registers the website service and the website, unit-activity and daily-activity repositories in
 * a Windsor container, each scoped, so one scope resolves a single shared instance of each.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.Websites.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IWebsiteRepository>().ImplementedBy<WebsiteRepository>().LifestyleScoped());
            // WebsiteService takes the website repository, so within one scope it gets the
            // instance registered above.
            container.Register(Component.For<IWebsiteService>().ImplementedBy<WebsiteService>().LifestyleScoped());
            container.Register(Component.For<IUserWebsiteActivityUnitRepository>().ImplementedBy<UserWebsiteActivityUnitRepository>().LifestyleScoped());
            container.Register(Component.For<IUserDailyWebsiteActivityRepository>().ImplementedBy<UserDailyWebsiteActivityRepository>().LifestyleScoped());
        }
    }
}
