/*
 * Rewrites requests that matched no endpoint and did not arrive under the configured path base, so
 * the "/hd" application serves them. Paths that already start with "/st", "/ac" or "/hd" are left
 * unchanged.
 */
using System;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.WebApi.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace Tallarel.nVisionDotNet.WebApi.Middlewares
{
    public class UseHdSpaForNonPathBaseRouteMiddleware : IMiddleware
    {
        private const string SmartTimePath = "/st";
        private const string AdminCenterPath = "/ac";
        private const string HelpdeskPath = "/hd";
        private readonly string _pathBase;

        public UseHdSpaForNonPathBaseRouteMiddleware(IConfiguration configuration)
        {
            _pathBase = configuration.GetPathBase();
        }

        public async Task InvokeAsync(HttpContext context, RequestDelegate next)
        {
            // A null endpoint means routing matched nothing, or has not yet run.
            if (context.GetEndpoint() is null)
            {
                var pathBase = context.Request.PathBase.Value ?? "";
                // The comparison ignores case, and it only checks the suffix. With a configured
                // base of "/app", a PathBase of "/X/APP" counts as being under the base.
                if (!pathBase.EndsWith(_pathBase, StringComparison.InvariantCultureIgnoreCase))
                {
                    var path = context.Request.Path.Value ?? "";
                    // These checks are case-sensitive prefix checks, so "/hdx" is treated as
                    // already being under "/hd".
                    if (!path.StartsWith(SmartTimePath) &&
                        !path.StartsWith(AdminCenterPath) &&
                        !path.StartsWith(HelpdeskPath))
                    {
                        // For example, "/tickets/5" becomes "/hd/tickets/5", and "tickets" becomes
                        // "/hd/tickets".
                        context.Request.Path = HelpdeskPath + (path.StartsWith("/") ? path : "/" + path);
                    }
                }
            }

            await next(context);
        }
    }
}
