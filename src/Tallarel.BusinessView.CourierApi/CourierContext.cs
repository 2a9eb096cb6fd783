/*
 * Wraps one Castle Windsor scope around a piece of courier work. Init stores the container once.
 * Each instance opens a scope when it is built, resolves services through that scope and commits
 * with SaveChanges. Dispose then ends the scope.
 */
using System;
using Tallarel.BusinessView.DomainModel;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.CourierApi;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;

namespace Tallarel.BusinessView.CourierApi
{
    public class CourierContext : ICourierContext, IDisposable
    {
        private static IWindsorContainer _container;

        private readonly IDisposable _scope;


        public CourierContext()
        {            
            // Init must have run first, because the container field is static and this line uses
            // it.
            _scope = _container.BeginScope();
            _container.Resolve<IOriginCoreContext>()
                       .SetNVision();
        }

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
            // This is resolved inside the open scope, so a unit of work registered as scoped is
            // the same one the repositories of this context used.
            var uow = _container.Resolve<IUnitOfWork>();
            uow.SaveChanges();
        }
    }
}
