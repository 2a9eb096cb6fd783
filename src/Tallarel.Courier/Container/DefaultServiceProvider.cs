/*
 * Serves as a small dependency container. A type is registered either as a
 * service-to-implementation mapping or as a factory delegate. On resolve, one instance is created
 * per service type, cached, and returned again on every later resolve. Implementations are built
 * through their first public constructor, each parameter being resolved recursively by its type.
 * All reads and writes take the same lock; because C# locks are re-entrant, the nested resolves
 * during construction run on the same thread without deadlock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Courier.Container
{
    internal class DefaultServiceProvider : IContainer
    {
        private readonly ConcurrentDictionary<Type, object> factories = new ConcurrentDictionary<Type, object>();
        private readonly ConcurrentDictionary<Type, Type> registrations = new ConcurrentDictionary<Type, Type>();
        private readonly ConcurrentDictionary<Type, object> services = new ConcurrentDictionary<Type, object>();
        private readonly object syncLock = new object();

        /// <summary>
        /// An iterator, so the lock is taken when enumeration starts and held until it ends or the
        /// enumerator is disposed, blocking registrations meanwhile. IsSubclassOf matches strict
        /// subclasses only, so TService itself is not returned.
        /// </summary>
        public IEnumerable<Type> GetHandlerTypes<TService>()
        {
            lock (syncLock)
            {
                foreach (var type in registrations.Where(k => k.Key.IsSubclassOf(typeof(TService)) || k.Value.IsSubclassOf(typeof(TService))).Select(x => x.Key))
                {
                    yield return type;
                }

                foreach (var type in factories.Where(k => k.Key.IsSubclassOf(typeof(TService))).Select(x => x.Key))
                {
                    yield return type;
                }
            }
        }

        public IServiceRegister Register<TService>(Func<IServiceProvider, TService> serviceCreator)
            where TService : class
        {
            lock (syncLock)
            {
                var serviceType = typeof(TService);
                // A type already mapped as a factory or an implementation keeps its first
                // registration, and this factory is ignored.
                if (ServiceIsRegistered(serviceType)) return this;
                factories.TryAdd(serviceType, serviceCreator);
                return this;
            }
        }

        public IServiceRegister Register<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService
        {
            lock (syncLock)
            {
                var serviceType = typeof(TService);
                var implementationType = typeof(TImplementation);
                // TryAdd keeps the first mapping for a service type; a later registration of the
                // same type is dropped without error.
                registrations.TryAdd(serviceType, implementationType);
            }

            return this;
        }

        public IServiceRegister Register(IEnumerable<Type> services, Type implementation)
        {
            lock (syncLock)
            {
                // Every service type is mapped to the same implementation, but instances are
                // cached per service type, so resolving two of them builds two separate instances.
                foreach (var service in services.ToList())
                {
                    registrations.TryAdd(service, implementation);
                }
            }

            return this;
        }

        public IServiceRegister Register(Type service, Type implementation)
        {
            lock (syncLock)
            {
                registrations.TryAdd(service, implementation);
            }

            return this;
        }

        public IServiceRegister Register<TService, TImplementation>(TService service, TImplementation implementation)
            where TService : class
            where TImplementation : class, TService
        {
            lock (syncLock)
            {
                var serviceType = typeof(TService);
                var implementationType = typeof(TImplementation);
                registrations.TryAdd(serviceType, implementationType);
            }

            return this;
        }

        public TService Resolve<TService>()
            where TService : class
        {
            var serviceType = typeof(TService);
            return Resolve<TService>(serviceType);
        }

        public TService Resolve<TService>(Type serviceType)
            where TService : class
        {
            lock (syncLock)
            {
                object service;
                // A cached instance wins, then a factory, then a type mapping; a type with both a
                // factory and a mapping uses the factory.
                if (services.TryGetValue(serviceType, out service))
                    return (TService)service;
                if (factories.ContainsKey(serviceType))
                {
                    // The stored delegate is cast back to Func<IServiceProvider, TService>, which
                    // matches when TService is the registered type, as it is when called through
                    // Resolve(Type).
                    service = ((Func<IServiceProvider, TService>)factories[serviceType])(this);
                    services.TryAdd(serviceType, service);
                    return (TService)service;
                }

                if (registrations.ContainsKey(serviceType))
                {
                    var implementationType = registrations[serviceType];
                    service = CreateServiceInstance(implementationType);
                    services.TryAdd(serviceType, service);
                    return (TService)service;
                }

                // Unregistered types end here, including constructor parameters met while building
                // an implementation.
                throw new Exception($"No service of type {serviceType.Name} has been registered");
            }
        }

        public object Resolve(Type serviceType)
        {
            // Finds the parameterless generic Resolve<TService>() overload, closes it over
            // serviceType and invokes it, so a type known only at runtime goes through the same
            // cached path.
            return typeof(DefaultServiceProvider).GetMethod("Resolve", new Type[] { })
                .MakeGenericMethod(serviceType).Invoke(this, new object[] { });
        }

        private object CreateServiceInstance(Type implementationType)
        {
            // Only the first constructor in the order reflection returns is used, and its
            // parameters are resolved in declaration order. For example, an implementation taking
            // (ILogger, IStore) resolves ILogger and then IStore before the constructor is
            // invoked.
            var constructors = implementationType.GetConstructors();
            var constructorParamaters = constructors[0].GetParameters()
                .Select(parameterInfo => Resolve(parameterInfo.ParameterType)).ToArray();

            return constructors[0].Invoke(constructorParamaters);
        }

        private bool ServiceIsRegistered(Type serviceType)
        {
            return factories.ContainsKey(serviceType) || registrations.ContainsKey(serviceType);
        }
    }
}
