/*
 * Registers the event bus services with a Castle Windsor container. HandlersHost and the
 * serializer get Windsor's default singleton lifestyle, while the bus and the statistics service
 * are scoped, so each container scope gets its own instance.
 */
using Tallarel.Helpdesk.EventBus.Serialization;
using Tallarel.Helpdesk.EventBus.Statistics;

namespace Tallarel.Helpdesk.EventBus.CastleWindsor
{
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;

    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<HandlersHost>(),
                Component.For<IDomainEventSerializer>().ImplementedBy<DomainEventSerializer>(),
                Component.For<IEventBus>().ImplementedBy<EventBus>().LifestyleScoped(),
                Component.For<IEventBusStatisticService>().ImplementedBy<EventBusStatisticService>().LifestyleScoped()
                );
        }
    }
}
