/*
 * Registers JsonObjectSerializer as the container's IJsonObjectSerializer, as a singleton, so one
 * instance is shared by every component that resolves it, scoped ones included.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.JsonSerialization.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IJsonObjectSerializer>().ImplementedBy<JsonObjectSerializer>().LifestyleSingleton());
        }
    }
}
