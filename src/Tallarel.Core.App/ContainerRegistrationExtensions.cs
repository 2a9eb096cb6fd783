/*
 * Extension methods that register components on a Windsor container. RegisterCommands makes sure a
 * single singleton HandlerContainer exists before handing it an assembly. Scope and Transient
 * register a service with its implementation under the scoped or transient lifestyle.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tallarel.Core.App.CommandExecutor;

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
            // Checked first so that each call after the first reuses the same HandlerContainer,
            // and its assemblies add up, instead of registering the component again.
            if (!container.Kernel.HasComponent(typeof(HandlerContainer)))
            {
                container.Register(Component.For<HandlerContainer>().LifestyleSingleton());
            }

            container.Resolve<HandlerContainer>().RegisterAssembly<TAssembly>();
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
