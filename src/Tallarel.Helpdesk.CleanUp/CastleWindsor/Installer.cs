/*
 * Registers CleanUpService with the Windsor container as transient, so each resolve builds a new
 * instance with its dependencies injected.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.CleanUp.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                       Component.For(typeof(CleanUpService)).LifestyleTransient()
                       );
        }
    }
}
