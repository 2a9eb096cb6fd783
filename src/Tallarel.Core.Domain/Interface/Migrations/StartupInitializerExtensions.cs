/*
 * Registers TStartupInitializer as an IStartupInitializer in a Castle Windsor container; the
 * scoped lifestyle gives one instance per active Windsor scope.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Tallarel.Core.Domain.Interface.Migrations {
    public static class StartupInitializerExtensions {
        public static void RegisterStartupInitializer<TStartupInitializer>(this IWindsorContainer container)
            where TStartupInitializer : IStartupInitializer
            => container.Register(
                Component.For<IStartupInitializer>().ImplementedBy<TStartupInitializer>().LifestyleScoped()
            );
    }
}
