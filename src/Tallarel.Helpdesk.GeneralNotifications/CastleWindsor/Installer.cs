/*
 * Registers every generator class in this assembly that derives from ANotificationsGenerator<>
 * with the Castle Windsor container.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.GeneralNotifications.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Each class is resolvable as its own type and as every interface it implements, with
            // one instance per scope.
            container.Register(
                Classes.FromAssembly(GetType().Assembly).BasedOn(typeof(ANotificationsGenerator<>)).WithServiceSelf().WithServiceAllInterfaces().LifestyleScoped()
            );
        }
    }
}
