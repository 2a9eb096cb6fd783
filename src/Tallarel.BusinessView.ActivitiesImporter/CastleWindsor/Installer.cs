/*
 * Registers both importers with Windsor under a scoped lifestyle, giving one instance per scope;
 * resolving them also needs their constructor dependencies registered in the container.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.ActivitiesImporter.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IActivitiesImporter>().ImplementedBy<ActivitiesImporter>()
                .LifestyleScoped());
            container.Register(Component.For<ISingleDayImporter>().ImplementedBy<SingleDayImporter>()
                                    .LifestyleScoped());
        }
    }
}
