/*
 * Registers CourierApiHost with Windsor under its own type, using the container's default
 * singleton lifestyle, so the container supplies its constructor dependencies.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.CourierApiHost
{
    public class Installer: IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<CourierApiHost>().ImplementedBy<CourierApiHost>()
            );
        }
    }
}
