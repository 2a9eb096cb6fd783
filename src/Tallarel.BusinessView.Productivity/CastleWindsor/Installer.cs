/*
 * Registers the productivity module's services with a Castle Windsor container so each can be
 * resolved by its interface. Windsor calls Install when this installer is added to the container.
 * The first six services use a scoped lifestyle.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.Productivity.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IUserProductivityService>().ImplementedBy<UserProductivityService>().LifestyleScoped());
            container.Register(Component.For<IUserGroupProductivityService>().ImplementedBy<UserGroupProductivityService>().LifestyleScoped());
            container.Register(Component.For<IUserSubordinatesProductivityService>().ImplementedBy<UserSubordinatesProductivityService>().LifestyleScoped());
            container.Register(Component.For<IProductivityServiceCore>().ImplementedBy<ProductivityServiceCore>().LifestyleScoped());
            container.Register(Component.For<IApplicationProductivityService>().ImplementedBy<ApplicationProductivityService>().LifestyleScoped());
            container.Register(Component.For<ITimeProductivityCalculationStrategy>().ImplementedBy<TimeProductivityCalculationStrategy>().LifestyleScoped());
            // No lifestyle is given for the two aggregating services, so Windsor's default
            // singleton applies: one shared instance for the container's lifetime, unlike the
            // scoped services above.
            container.Register(Component.For<IApplicationActivitiyAggregatingService>().ImplementedBy<ApplicationActivitiyAggregatingService>());
            container.Register(Component.For<IWebsiteActivitiyAggregatingService>().ImplementedBy<WebsiteActivitiyAggregatingService>());
        }
    }
}
