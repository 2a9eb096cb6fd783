/*
 * Registers the event bus host pieces with Windsor: the bootstrapper, a scoped EventCleaner, and
 * the event bus's own installer.
 */
using Tallarel.Helpdesk.EventBus;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.EventBusInstaller
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Default singleton lifestyle, so the bootstrapper's constructor, and with it all
            // handler registration, runs once, on the first resolve of IBootstrapper.
            container.Register(Component.For<IBootstrapper>().ImplementedBy<HandlersHostBootstrapper>());
            container.Register(Component.For<EventCleaner>().ImplementedBy<EventCleaner>().LifestyleScoped());
            container.Install(new EventBus.CastleWindsor.Installer());
        }
    }
}
