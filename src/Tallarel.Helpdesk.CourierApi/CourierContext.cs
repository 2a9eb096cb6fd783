/*
 * Opens a Windsor scope for each instance over a container kept in a static field, so Init must
 * run before any instance is built, or the constructor dereferences null. Callers create one in a
 * using block, resolve services, optionally save the unit of work, and disposal ends the scope.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.CourierApi;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using System;

namespace Tallarel.Helpdesk.CourierApi
{
    public class CourierContext : ICourierContext, IDisposable
    {
        private static IWindsorContainer _container;
        private readonly IDisposable _scope;

        public CourierContext()
        {
            // The scope starts before resolving, so scoped services below bind to it.
            _scope = _container.BeginScope();
            _container.Resolve<IOriginCoreContext>().SetNVision();
        }

        public static bool IsInit => _container != null;

        public static void Init(IWindsorContainer container)
        {
            _container = container;
            CourierContextMemo.Register<CourierContext>(_container is null);
        }

        public void Dispose()
        {
            _scope.Dispose();
        }

        public T Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        internal void SaveChanges()
        {
            _container.Resolve<IUnitOfWork>().SaveChanges();
        }
    }
}
