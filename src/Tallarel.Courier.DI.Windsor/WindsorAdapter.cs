/*
 * Wraps a Castle Windsor container behind the library's container interface. Every registration is
 * a singleton and is skipped for any service type the kernel already has, so the first
 * registration of a type wins. Register methods return the adapter itself so calls can be chained,
 * and factory registrations receive the adapter as their service provider.
 */
namespace Tallarel.Courier.DI.Windsor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Castle.MicroKernel;
    using Castle.MicroKernel.Registration;
    using Castle.Windsor;
    using Castle.Windsor.Proxy;
    using Courier.Container;
    using IServiceProvider = Courier.Container.IServiceProvider;

    public class WindsorAdapter : IContainer
    {
        private readonly IWindsorContainer windsorContainer;

        public WindsorAdapter(IWindsorContainer windsorContainer)
        {
            this.windsorContainer = windsorContainer;
            // The kernel's proxy factory is replaced at construction, before any registration made
            // through this adapter.
            windsorContainer.Kernel.ProxyFactory = new DefaultProxyFactory(true);
        }

        public void Dispose()
        {
            windsorContainer.Dispose();
        }

        public IEnumerable<Type> GetHandlerTypes<TService>()
        {
            // Every handler is assignable to object, so this scans all components. IsSubclassOf
            // matches only strict class inheritance, so TService itself or an interface it
            // declares does not match. All services of a matching handler are returned, and types
            // shared by several handlers can repeat.
            return windsorContainer.Kernel
                .GetAssignableHandlers(typeof(object))
                .Where(h => h.ComponentModel.Implementation.IsSubclassOf(typeof(TService)) || h.ComponentModel.Services.Any(s => s.IsSubclassOf(typeof(TService))))
                .SelectMany(h => h.ComponentModel.Services)
                .Where(s => s is TService == false);
        }

        public IServiceRegister Register<TService>(Func<IServiceProvider, TService> serviceCreator) where TService : class
        {
            // A type that is already registered keeps its existing component, and serviceCreator
            // is then discarded.
            if (windsorContainer.Kernel.HasComponent(typeof(TService)) == false)
                windsorContainer.Register(
                    Component
                        .For<TService>()
                        .UsingFactoryMethod(() => serviceCreator(this))
                        .LifeStyle.Singleton
                );

            return this;
        }

        public IServiceRegister Register<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService
        {
            if (windsorContainer.Kernel.HasComponent(typeof(TService)) == false)
                windsorContainer.Register(
                    Component
                        .For<TService>()
                        .ImplementedBy<TImplementation>()
                        .LifeStyle.Singleton
                );

            return this;
        }

        public IServiceRegister Register(IEnumerable<Type> services, Type implementation)
        {
            // Only the missing types are registered, all on one component, so they share a single
            // instance of implementation. If every type is already registered, nothing is added.
            var notRegistered = services.Where(s => windsorContainer.Kernel.HasComponent(s) == false).ToList();

            if (notRegistered.Any())
                windsorContainer.Register(
                    Component
                        .For(notRegistered)
                        .ImplementedBy(implementation)
                        .LifeStyle.Singleton
                );

            return this;
        }

        public TService Resolve<TService>() where TService : class
        {
            return windsorContainer.Resolve<TService>();
        }

        public TService Resolve<TService>(Type moduleType) where TService : class
        {
            // The cast uses as, so a resolved object that is not a TService yields null instead of
            // throwing.
            return windsorContainer.Resolve(moduleType) as TService;
        }
    }
}
