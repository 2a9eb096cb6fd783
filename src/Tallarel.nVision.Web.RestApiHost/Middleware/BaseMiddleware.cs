/*
 * Base for middleware that reach the request's Windsor container through the OWIN context; the
 * helpers forward to context extension methods, which lets WindsorContainerScopeMiddleware store
 * the container and later stages read it back.
 */
using System.Diagnostics.CodeAnalysis;
using Castle.Windsor;
using Microsoft.Owin;
using Tallarel.nVision.Web.RestApi.Extensions;

namespace Tallarel.nVision.Web.RestApiHost.Middleware
{
    [ExcludeFromCodeCoverage]
    public abstract class BaseMiddleware : OwinMiddleware
    {
        protected BaseMiddleware(OwinMiddleware next) : base(next)
        {

        }

        protected IWindsorContainer GetContainer(IOwinContext context)
        {
            return context.GetContainer();
        }

        protected void SetContainer(IOwinContext context, IWindsorContainer container)
        {
            context.SetContainer(container);
        }
    }
}
