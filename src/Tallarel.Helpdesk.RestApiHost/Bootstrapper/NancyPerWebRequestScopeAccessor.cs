using System.Web;

using Castle.MicroKernel.Context;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Lifestyle.Scoped;

namespace Tallarel.Helpdesk.RestApiHost.Bootstrapper
{
    /// <summary>
    /// Hack for Castle.Windsor version 3.3.0.0. Extends the functionality of IScopeAccessor interface
    /// by accessing default scope accessor when web context is not present. See <see cref="NancyRequestScopeInterceptor"/>
    /// </summary>
    public class NancyPerWebRequestScopeAccessor : IScopeAccessor
    {
        private readonly WebRequestScopeAccessor _webScopeAccessor;
        private readonly LifetimeScopeAccessor _defaultScopeAccessor;

        public NancyPerWebRequestScopeAccessor()
        {
            _webScopeAccessor = new WebRequestScopeAccessor();
            _defaultScopeAccessor = new LifetimeScopeAccessor();
        }


        /// <summary>
        /// Disposes only the accessor that matches the current context, so outside a web request
        /// the web accessor is never disposed.
        /// </summary>
        public void Dispose()
        {
            if (HttpContext.Current == null)
            {
                _defaultScopeAccessor.Dispose();
                return;
            }

            _webScopeAccessor.Dispose();
        }

        /// <summary>
        /// Chooses on every call: the per-request scope inside an ASP.NET request, otherwise the
        /// scope opened by BeginScope, such as the one the interceptor opens.
        /// </summary>
        public ILifetimeScope GetScope(CreationContext context)
        {
            return HttpContext.Current != null ? _webScopeAccessor.GetScope(context) : _defaultScopeAccessor.GetScope(context);
        }
    }
}
