// Stand-in for Microsoft.AspNet.WebApi.Owin's UseWebApi (the package does not restore here): runs
// each request through a Web API HttpServer built on the given HttpConfiguration (the served
// Microsoft.AspNet.WebApi.Core), and passes it on down the pipeline when no route matched.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Hosting;
using System.Web.Http.Routing;
using Microsoft.Owin;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Owin
{
    public static class WebApiAppBuilderExtensions
    {
        /// <summary>The request property under which the OWIN environment travels with a Web API
        /// request; GetOwinContext reads it.</summary>
        internal const string OwinEnvironmentKey = "MS_OwinEnvironment";

        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            // The configuration is read by Web API on the first request, so what the caller sets
            // on it after this call still applies.
            var server = new HttpServer(configuration);
            var invoker = new HttpMessageInvoker(server, false);
            if (app.Properties.TryGetValue("host.OnAppDisposing", out var value) && value is CancellationToken disposing)
            {
                disposing.Register(server.Dispose);
            }

            return app.Use(new Func<AppFunc, AppFunc>(next => env => InvokeAsync(env, next, invoker, configuration)));
        }

        private static async Task InvokeAsync(IDictionary<string, object> env, AppFunc next, HttpMessageInvoker invoker, HttpConfiguration configuration)
        {
            var context = new OwinContext(env);
            // Exceptions thrown while sending the request or writing the response leave this
            // method; Katana's HttpMessageHandlerAdapter instead catches them and passes them to
            // Web API's exception logger and exception handler.
            using (var request = CreateRequest(context, configuration))
            using (var response = await invoker.SendAsync(request, context.Request.CallCancelled))
            {
                if (response.StatusCode == System.Net.HttpStatusCode.NotFound
                    && request.Properties.TryGetValue(HttpPropertyKeys.NoRouteMatched, out var noRoute) && noRoute is bool b && b)
                {
                    await next(env);
                    return;
                }

                await WriteResponseAsync(context.Response, response, context.Request.CallCancelled);
            }
        }

        private static HttpRequestMessage CreateRequest(IOwinContext context, HttpConfiguration configuration)
        {
            var owinRequest = context.Request;
            var request = new HttpRequestMessage(new HttpMethod(owinRequest.Method), owinRequest.Uri)
            {
                Content = new StreamContent(owinRequest.Body ?? new System.IO.MemoryStream())
            };
            foreach (var header in owinRequest.Headers)
            {
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            request.Properties[OwinEnvironmentKey] = context.Environment;
            var isLocal = context.Environment.TryGetValue("server.IsLocal", out var local) && local is bool l && l;
            var requestContext = new HttpRequestContext
            {
                Configuration = configuration,
                // Routes are matched below the path where this pipeline was mapped.
                VirtualPathRoot = owinRequest.PathBase.HasValue ? owinRequest.PathBase.Value : "/",
                IsLocal = isLocal,
                IncludeErrorDetail = configuration.IncludeErrorDetailPolicy == IncludeErrorDetailPolicy.Always
                    || (configuration.IncludeErrorDetailPolicy != IncludeErrorDetailPolicy.Never && isLocal),
                Principal = context.Environment.TryGetValue("server.User", out var user) ? user as IPrincipal : null,
                Url = new UrlHelper(request)
            };
            request.SetRequestContext(requestContext);
            request.SetConfiguration(configuration);
            return request;
        }

        private static async Task WriteResponseAsync(IOwinResponse owinResponse, HttpResponseMessage response, CancellationToken cancellationToken)
        {
            owinResponse.StatusCode = (int)response.StatusCode;
            owinResponse.ReasonPhrase = response.ReasonPhrase;
            foreach (var header in response.Headers)
            {
                owinResponse.Headers.AppendValues(header.Key, header.Value.ToArray());
            }

            if (response.Content == null)
            {
                owinResponse.ContentLength = 0;
                return;
            }

            foreach (var header in response.Content.Headers)
            {
                owinResponse.Headers.AppendValues(header.Key, header.Value.ToArray());
            }

            await response.Content.CopyToAsync(owinResponse.Body);
        }
    }
}
