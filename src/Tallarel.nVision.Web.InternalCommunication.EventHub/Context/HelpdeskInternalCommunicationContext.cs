/*
 * Ties one Windsor scope to each instance's lifetime: the constructor begins it on the static
 * container set by Init, Dispose ends it, and Resolve pulls services from that container.
 */
using System;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;

namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Context
{
    public class HelpdeskInternalCommunicationContext : IInternalCommunicationContext
    {
        private static IWindsorContainer _container;
        private readonly IDisposable _scope;

        public HelpdeskInternalCommunicationContext()
        {
            // Throws if Init has not yet supplied a container.
            _scope = _container.BeginScope();
        }

        public static void Init(IWindsorContainer container)
        {
            _container = container;
        }

        public void Dispose()
        {
            _scope.Dispose();
        }

        public T Resolve<T>()
        {
            return _container.Resolve<T>();
        }
    }
}
