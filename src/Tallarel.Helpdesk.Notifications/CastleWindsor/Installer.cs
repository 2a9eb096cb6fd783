/*
 * Registers the notification repository and the notification cleaner with a Windsor container,
 * both with a scoped lifestyle so one instance is shared within each scope.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.Notifications.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<INotificationRepository>().ImplementedBy<NotificationRepository>()
            .LifestyleScoped());

            // The cleaner is registered as its own concrete class, so it is resolved by class
            // rather than through an interface.
            container.Register(Component.For<NotificationCleaner>().
            LifestyleScoped());
        }
    }
}
