/*
 * Sends a Strict-Transport-Security header on HTTPS requests only, then passes every request on.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Owin;
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVision.Web.RestApiHost.Middleware
{
    [ExcludeFromCodeCoverage]
    public class HstsMiddleware : OwinMiddleware
    {
        public HstsMiddleware(OwinMiddleware next) : base(next)
        {
        }

        public override async Task Invoke(IOwinContext context)
        {
            if (context.Request.IsSecure)
            {
                // 2592000 seconds is 30 days (2592000 / 86400); plain HTTP responses get no
                // header, as browsers ignore it there.
                context.Response.Headers.Add("Strict-Transport-Security", new[] { "max-age=2592000" });
            }

            await Next.Invoke(context);
        }
    }
}
