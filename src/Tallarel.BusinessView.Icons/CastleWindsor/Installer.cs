/*
 * Registers ApplicationIconRepository with Castle Windsor as the IApplicationIconRepository
 * service when this installer runs.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.Icons.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Scoped, so everything resolved within one scope shares a single repository instance.
            container.Register(Component.For<IApplicationIconRepository>().ImplementedBy<ApplicationIconRepository>()
                .LifestyleScoped());
        }
    }
}
