/*
 * Registers the activity exceptions repository and service with a Castle Windsor container,
 * mapping each interface to its concrete class.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.ActivityExceptions.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {

            // The scoped lifestyle gives one instance per Windsor scope, so each component can
            // only be resolved while a scope is open.
            container.Register(
                Component.For<IActivityExceptionsRepository>().
                          ImplementedBy<ActivityExceptionsRepository>().
                          LifestyleScoped());


            container.Register(
                Component.For<IActivityExceptionsService>().
                          ImplementedBy<ActivityExceptionsService>().
                          LifestyleScoped());


        }
    }
}
