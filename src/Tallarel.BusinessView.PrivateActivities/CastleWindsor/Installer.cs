/*
 * Registers the private activity unit repository with Castle Windsor, so resolving
 * IPrivateActivityUnitsRepository yields a PrivateActivityUnitsRepository.
 */
using Tallarel.BusinessView.PrivateActivities;
using Castle.Windsor;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;

namespace Tallarel.BusinessView.PrivateActivities.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // With the scoped lifestyle, every resolve within one Windsor scope shares a single
            // repository instance.
            container.Register(
                Component
                    .For<IPrivateActivityUnitsRepository>()
                    .ImplementedBy<PrivateActivityUnitsRepository>()
                    .LifestyleScoped()
            );
        }
    }
}
