/*
 * Adapts a Windsor container to the CommonServiceLocator API: the base class's lookups call
 * DoGetInstance and DoGetAllInstances, which forward to Resolve and ResolveAll on the wrapped
 * container.
 */
using Castle.Windsor;

using CommonServiceLocator;

using System;
using System.Collections.Generic;

namespace Tallarel.nVision.Web.HttpHost
{
    /// <summary>
    /// Simple IOC -> Microsoft.Practices.ServiceLocation implementation.
    /// 
    /// http://stackoverflow.com/questions/2836918/microsoft-practices-servicelocation-with-castle-windsor/
    /// </summary>
    public class WindsorServiceLocator : ServiceLocatorImplBase
    {
        private readonly IWindsorContainer container;

        public WindsorServiceLocator(IWindsorContainer container)
        {
            this.container = container;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // ResolveAll returns a typed array, and the cast to object[] relies on array
            // covariance, which holds for reference-type services.
            return (object[])this.container.ResolveAll(serviceType);
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // A null key resolves by type alone; any other key resolves the component registered
            // under that name.
            return key != null ? this.container.Resolve(key, serviceType) : this.container.Resolve(serviceType);
        }
    }
}
