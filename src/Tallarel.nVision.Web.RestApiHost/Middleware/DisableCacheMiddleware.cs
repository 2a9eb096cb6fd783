/*
 * Adds no-cache headers to every response before passing the request on, so clients revalidate
 * instead of reusing stored API replies.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Owin;
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVision.Web.RestApiHost.Middleware
{
    [ExcludeFromCodeCoverage]
    public sealed class DisableCacheMiddleware : OwinMiddleware
    {
        public DisableCacheMiddleware(OwinMiddleware next) : base(next)
        {
        }

        public override async Task Invoke(IOwinContext context)
        {
            // Both headers are added before later stages run, so they are already present when
            // those stages handle the response.
            context.Response.Headers.Add("Cache-Control", new[] { "no-cache" });
            context.Response.Headers.Add("Pragma", new[] { "no-cache" });

            await Next.Invoke(context);
        }
    }
}
