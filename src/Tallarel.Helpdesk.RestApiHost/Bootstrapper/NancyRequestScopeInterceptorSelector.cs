/*
 * Proxies only components whose implementation type implements INancyEngine, and gives them
 * NancyRequestScopeInterceptor.
 */
using System.Linq;

using Castle.Core;
using Castle.MicroKernel.Proxy;

using Nancy;

namespace Tallarel.Helpdesk.RestApiHost.Bootstrapper
{
    public class NancyRequestScopeInterceptorSelector : IModelInterceptorsSelector
    {
        public bool HasInterceptors(ComponentModel model)
        {
            return model.Implementation.GetInterfaces().Any(x => x == typeof(INancyEngine));
        }

        public InterceptorReference[] SelectInterceptors(ComponentModel model, InterceptorReference[] interceptors)
        {
            // Discards the interceptors passed in and returns only NancyRequestScopeInterceptor.
            return new[] { InterceptorReference.ForType<NancyRequestScopeInterceptor>() };
        }
    }
}
