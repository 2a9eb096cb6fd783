/*
 * Windsor installer for the helpdesk handlers. Each is registered by its concrete class with a
 * scoped lifestyle, because the helpdesk base handlers resolve them through the context by that
 * exact class. It also registers presenters with the same assembly scan as the BusinessView
 * installer, so presenters are available when only this installer runs.
 */
using Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters;

using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.CastleWindsor
{
    public class HelpdeskInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<OldestUnclosedTicketsHandler>().LifestyleScoped());
            container.Register(Component.For<NewestUnclosedTicketsHandler>().LifestyleScoped());
            container.Register(Component.For<UpcomingSLAMetricWarningsHandler>().LifestyleScoped());
            container.Register(Component.For<LatestTicketsWithExceedMetricHandler>().LifestyleScoped());
            container.Register(Component.For<UnclosedTicketStatisticsByCategoryHandler>().LifestyleScoped());
            container.Register(Component.For<UnclosedTicketStatisticsByPriorityHandler>().LifestyleScoped());
            container.Register(Component.For<UnclosedTicketStatisticsByStatusHandler>().LifestyleScoped());
            container.Register(Component.For<CategoriesTreeHandler>().LifestyleScoped());
            container.Register(Component.For<CategoryByIdHandler>().LifestyleScoped());

            // Same presenter scan as in BusinessViewInstaller: every IHandlePresenter<,>
            // implementation in this assembly, exposed under all of its interfaces.
            container.Register(Classes.FromThisAssembly()
                .BasedOn(typeof(IHandlePresenter<,>))
                .WithService.AllInterfaces()
                .LifestyleScoped()
            );
        }
    }
}
