/*
 * Opens a Windsor scope for each request and stores the container on the OWIN context for later
 * stages, so scoped components resolved downstream live for that request and are released when the
 * scope closes.
 */
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using Microsoft.Owin;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Tallarel.nVision.Web.RestApiHost.Middleware
{
    [ExcludeFromCodeCoverage]
    public sealed class WindsorContainerScopeMiddleware : BaseMiddleware
    {
        private readonly IWindsorContainer _container;

        public WindsorContainerScopeMiddleware(OwinMiddleware next, IWindsorContainer container) : base(next)
        {
            _container = container;
        }

        public override async Task Invoke(IOwinContext context)
        {
            using (_container.BeginScope())
            {
                SetContainer(context, _container);
                // Awaited inside the using block, so the scope closes only after all later stages
                // have finished.
                await Next.Invoke(context);
            }
        }
    }
}
