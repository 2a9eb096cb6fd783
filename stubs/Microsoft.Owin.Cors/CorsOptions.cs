// Stand-in for Microsoft.Owin.Cors (not served here): CorsOptions.AllowAll and UseCors, answering
// cross-origin requests from any origin, with any method and header, credentials included.
using System;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Cors;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        /// <summary>Any origin, method and header, with credentials.</summary>
        public static readonly CorsOptions AllowAll = new CorsOptions();
    }
}

namespace Owin
{
    public static class CorsExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            return app.Use(new Func<AppFunc, AppFunc>(next => env =>
            {
                var context = new OwinContext(env);
                var origin = context.Request.Headers["Origin"];
                if (string.IsNullOrEmpty(origin))
                {
                    return next(env);
                }

                var headers = context.Response.Headers;
                headers["Access-Control-Allow-Origin"] = origin;
                headers["Access-Control-Allow-Credentials"] = "true";
                headers.AppendValues("Vary", "Origin");
                var requestedMethod = context.Request.Headers["Access-Control-Request-Method"];
                if (context.Request.Method == "OPTIONS" && !string.IsNullOrEmpty(requestedMethod))
                {
                    // A preflight is answered here; the request it announces comes next.
                    headers["Access-Control-Allow-Methods"] = requestedMethod;
                    headers["Access-Control-Allow-Headers"] = context.Request.Headers["Access-Control-Request-Headers"];
                    context.Response.StatusCode = 200;
                    return Task.FromResult(0);
                }

                return next(env);
            }));
        }
    }
}
