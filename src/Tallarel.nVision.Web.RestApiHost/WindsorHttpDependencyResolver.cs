/*
 * Root Web API dependency resolver over a Windsor container. Each BeginScope returns a new
 * WindsorDependencyScope with its own Windsor scope, while root-level GetService and GetServices
 * resolve straight from the container with the same null and empty rules as the scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.Dependencies;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;

namespace Tallarel.nVision.Web.RestApiHost
{
    public sealed class WindsorHttpDependencyResolver : IDependencyResolver
    {
        private readonly IWindsorContainer _container;

        public WindsorHttpDependencyResolver(IWindsorContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            _container = container;
        }

        public IDependencyScope BeginScope()
        {
            // The caller owns the returned scope and must dispose it to close its Windsor scope.
            return new WindsorDependencyScope(_container);
        }

        /// <summary>
        /// Does nothing, so the container stays alive after this resolver is disposed.
        /// </summary>
        public void Dispose()
        {

        }

        public object GetService(Type t)
        {
            // Null for unregistered types lets Web API fall back to its own default services.
            if (!_container.Kernel.HasComponent(t))
                return null;

            return _container.Resolve(t);
        }

        public IEnumerable<object> GetServices(Type t)
        {
            // Every registered implementation, materialized into an array.
            return _container.ResolveAll(t).Cast<object>().ToArray();
        }
    }
}
