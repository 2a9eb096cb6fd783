using Tallarel.Core.Domain.Interface.Courier;
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.nVision.Web.CourierApiHost
{
    /// <summary>
    /// This class is used to register <see cref="CourierApiHost"/> with <see cref="ICourierApiInterceptor"/> interface.
    /// </summary>
    public class Installer : IWindsorInstaller
    {
        /// <summary>
        /// This method is used to register <see cref="CourierApiHost"/> with <see cref="ICourierApiInterceptor"/> interface.
        /// Only one instance is created during the whole lifecycle of the application.
        /// </summary>
        /// <param name="container">Windsor container in which the installation would occur.</param>
        /// <param name="store">Configuration store passed by the container.</param>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Singleton so every API proxy intercepts through the same host and the same single
            // server; a second instance would create another server on the same endpoint.
            container.Register(Component.For<ICourierApiInterceptor>().ImplementedBy<CourierApiHost>()
                .LifestyleSingleton());
        }
    }
}
