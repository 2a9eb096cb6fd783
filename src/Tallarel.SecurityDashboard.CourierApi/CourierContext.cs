/*
 * Opens a Windsor scope per instance and resolves services from one static container shared by all
 * instances and set through Init. Construction also calls SetNVision on the origin core context,
 * so callers check IsInit, create a context, resolve services, then dispose it to end the scope.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.CourierApi;
using Tallarel.SecurityDashboard.Dashboard;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;

namespace Tallarel.SecurityDashboard.CourierApi
{
    public class CourierContext : ICourierContext, IDisposable
    {
        private static IWindsorContainer _container;
        private readonly IDisposable _scope;

        public CourierContext()
        {
            // Needs a prior Init with a non-null container, or this call throws.
            _scope = _container.BeginScope();
            var originCoreContext = _container.Resolve<IOriginCoreContext>();
            originCoreContext.SetNVision();
        }

        public static bool IsInit => _container != null;

        public static void Init(IWindsorContainer container)
        {
            _container = container;
            CourierContextMemo.Register<CourierContext>(_container == null);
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
