using System.Web;

using Castle.DynamicProxy;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;

namespace Tallarel.Helpdesk.RestApiHost.Bootstrapper
{
    /// <summary>
    /// Hack for Castle.Windsor version 3.3.0.0 that lacks ITypeResolveListener interface.
    /// Intercepts the execution of nancy engine request handler. Ensures there is always a scope
    /// when handling the request.
    /// </summary>
    public class NancyRequestScopeInterceptor : IInterceptor
    {
        private readonly IWindsorContainer _container;

        public NancyRequestScopeInterceptor(IWindsorContainer container)
        {
            _container = container;
        }

        public void Intercept(IInvocation invocation)
        {
            // Only HandleRequest needs a scope, and under ASP.NET the per-request scope already
            // exists, so other calls pass straight through.
            if (invocation.Method.Name != "HandleRequest" || HttpContext.Current != null)
            {
                invocation.Proceed();
                return;
            }

            // The scope ends when HandleRequest returns or throws, which releases the scoped
            // components resolved during that request.
            using (_container.BeginScope())
            {
                invocation.Proceed();
            }
        }
    }
}
