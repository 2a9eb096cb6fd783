using Tallarel.Core.Domain.Interface.Courier;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.nVision.Web.CourierApiHost
{
    /// <summary>
    /// This class is used to resolve some interfaces from the parent container.
    /// </summary>
    public class FromParentContainerInstaller : IWindsorInstaller
    {
        /// <summary>
        /// Kept so resolution can be deferred until the component is first requested from the child
        /// container.
        /// </summary>
        private readonly IWindsorContainer _parentWindsorContainer;

        /// <param name="parentContainer">The container from which FromParentContainerInstaller will being installed.</param>
        public FromParentContainerInstaller(IWindsorContainer parentContainer)
        {
            _parentWindsorContainer = parentContainer;
        }
        
        /// <summary>
        /// Registering ICourierApiInterceptor with a method to get it from the parent container
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // The factory runs on each resolve and returns whatever the parent container holds, so
            // the child container shares the parent's CourierApiHost singleton instead of building
            // a second host.
            container.Register(Component.For<ICourierApiInterceptor>().UsingFactoryMethod(
                () => _parentWindsorContainer.Resolve<ICourierApiInterceptor>()
            ));
        }
    }
}
