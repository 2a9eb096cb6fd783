/*
 * Web API dependency scope backed by Windsor: the constructor opens a Windsor scope and Dispose
 * closes it, so scoped components resolved through this object share its lifetime. GetService
 * answers null for unregistered types, and GetServices returns every registered implementation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.Dependencies;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;

namespace Tallarel.nVision.Web.RestApiHost
{
    class WindsorDependencyScope : IDependencyScope
    {
        private readonly IWindsorContainer _container;
        private readonly IDisposable _scope;

        public WindsorDependencyScope(IWindsorContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            _container = container;
            // The scope is opened at construction, so every instance must be disposed for it to
            // close.
            _scope = container.BeginScope();
        }

        public void Dispose()
        {
            _scope.Dispose();
        }

        public object GetService(Type t)
        {
            // Web API expects null for a type it cannot get, so unregistered types return null
            // here; Resolve would throw instead.
            if (!_container.Kernel.HasComponent(t))
                return null;

            return _container.Resolve(t);
        }

        public IEnumerable<object> GetServices(Type t)
        {
            // The result is copied to an array; with no registrations it is empty.
            return _container.ResolveAll(t).Cast<object>().ToArray();
        }
    }
}
