using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.SecurityDashboard.Utils.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // One key holder for the container, so the key file is read once.
            container.Register(Component.For<ServiceProvider>().LifestyleSingleton());
        }
    }
}
