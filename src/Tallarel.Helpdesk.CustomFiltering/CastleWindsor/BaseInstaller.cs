/*
 * Registers the filter, filter-ordering, view-ordering, user filter repository, view repository
 * and per-user filtering services with a Windsor container, each mapped from its interface to a
 * concrete class. The method is virtual, so a derived installer can add its own registrations and
 * then call it.
 */
namespace Tallarel.Helpdesk.CustomFiltering.CastleWindsor
{
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;

    using Filters;
    using Views;
    using Ordering;

    public class BaseInstaller : IWindsorInstaller
    {
        public virtual void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Every registration here uses the scoped lifestyle. Repeated resolutions inside one
            // open scope return the same instance, and resolving outside any scope fails in
            // Windsor.
            container.Register(Component
                .For<IUserCustomFilteringService>()
                .ImplementedBy<UserCustomFilteringService>()
                .LifestyleScoped());
            container.Register(Component
                .For<IFilterService>()
                .ImplementedBy<FilterService>()
                .LifestyleScoped());
            container.Register(Component
                .For<IUserFilterRepository>()
                .ImplementedBy<UserFilterRepository>()
                .LifestyleScoped());
            container.Register(Component
                .For<IViewOrderingService>()
                .ImplementedBy<ViewOrderingService>()
                .LifestyleScoped());
            container.Register(Component
                .For<IViewRepository>()
                .ImplementedBy<ViewRepository>()
                .LifestyleScoped());
            container.Register(Component
                .For<IFilterOrderingService>()
                .ImplementedBy<FilterOrderingService>()
                .LifestyleScoped());
        }
    }
}
