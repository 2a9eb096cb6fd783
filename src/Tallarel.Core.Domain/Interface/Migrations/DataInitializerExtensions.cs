/*
 * Registers TDataInitializer as an IDataInitializer in a Castle Windsor container with a scoped
 * lifestyle, so one instance exists per Windsor scope.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Tallarel.Core.Domain.Interface.Migrations {
    public static class DataInitializerExtensions {
        public static void RegisterDataInitializer<TDataInitializer>(this IWindsorContainer container)
            where TDataInitializer : IDataInitializer
            => container.Register(
                Component.For<IDataInitializer>().ImplementedBy<TDataInitializer>().LifestyleScoped()
            );
    }
}
