using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tallarel.Core.App.CommandExecutor;
using Tallarel.Core.Domain.Interface.Courier;

namespace Tallarel.Core.App
{
    public static class ContainerRegistrationExtensions
    {
        /// <summary>
        /// Makes the command and query handlers of TAssembly's assembly known to the container's
        /// HandlerContainer, which registers each one on its first use.
        /// </summary>
        public static void RegisterCommands<TAssembly>(this IWindsorContainer container)
        {
            if (!container.Kernel.HasComponent(typeof(HandlerContainer)))
            {
                container.Register(Component.For<HandlerContainer>().LifestyleSingleton());
            }

            container.Resolve<HandlerContainer>().RegisterAssembly<TAssembly>();
        }

        /// <summary>
        /// Registers TModule as a proxy with no implementation: every call goes through the
        /// ICourierApiInterceptor to the connected nVision server.
        /// </summary>
        public static void RegisterCourierModule<TModule>(this IWindsorContainer container)
            where TModule : class
        {
            container.Register(Component.For<TModule>().Interceptors<ICourierApiInterceptor>().LifestyleTransient());
        }

        public static void Scope<TService, TImplementation>(this IWindsorContainer container)
            where TService : class
            where TImplementation : TService
        {
            container.Register(Component.For<TService>().ImplementedBy<TImplementation>().LifestyleScoped());
        }

        public static void Transient<TService, TImplementation>(this IWindsorContainer container)
            where TService : class
            where TImplementation : TService
        {
            container.Register(Component.For<TService>().ImplementedBy<TImplementation>().LifestyleTransient());
        }
    }
}
