using Tallarel.nVision.Web.RestApiHost.Middleware;
using Microsoft.Owin;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Tallarel.nVision.Web.HttpHost.HttpReverseProxy
{
    public class HttpReverseProxyMiddleware : BaseMiddleware
    {
        /// <summary>
        /// One static client is shared by every request and every instance of this middleware.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// Forwarded requests use plain http even when the incoming request came over https.
        /// </summary>
        private const string HttpRequestScheme = "http://";

        public HttpReverseProxyMiddleware(OwinMiddleware next) : base(next)
        {
        }

        public override async Task Invoke(IOwinContext context)
        {
            var targetUri = BuildTargetUri(context);
            // A null target means the path didn't start with the marker.
            if (targetUri != null)
            {
                var httpRequestMessage = BuildHttpRequestMessage(context, targetUri);

                // The send is cancelled if the caller disconnects; exceptions from SendAsync
                // propagate out of the middleware, while error status codes are relayed like any
                // other.
                using (var responseMessage = await _httpClient.SendAsync(
                    httpRequestMessage,
                    context.Request.CallCancelled))
                {
                    context.Response.StatusCode = (int)responseMessage.StatusCode;
                    AddResponseHeaders(context, responseMessage);

                    // The body is copied only after the status code and headers are set.
                    await responseMessage.Content.CopyToAsync(context.Response.Body);
                }
            }
            else
            {
                await base.Next.Invoke(context);
            }
        }

        private static Uri BuildTargetUri(IOwinContext context)
        {
            Uri targetUri = null;
            var host = new HostString(Config.NVisionDotNetServerHost);
            var path = context.Request.Path;
            
            PathString remainingPath;

            // remainingPath receives what follows the marker, so /nVision/api/x gives /api/x;
            // /nVisionX doesn't match because whole segments are compared.
            if (path.StartsWithSegments(new PathString(Config.NVisionDotNetRequestUrlMarker), out remainingPath))
            {
                targetUri = new Uri(BuildUriString(context, host, Config.NVisionDotNetServerTargetUrl, remainingPath));
            }

            return targetUri;
        }

        private static string BuildUriString(IOwinContext context, HostString host, string path, PathString remainingPath)
        {
            return HttpRequestScheme
                   + host
                   + path
                   + remainingPath
                   + context.Request.QueryString;
        }

        private static HttpRequestMessage BuildHttpRequestMessage(IOwinContext context, Uri targetUri)
        {
            // The Host header is set from targetUri.Host, which holds the host name without the
            // port.
            var requestMessage = new HttpRequestMessage
            {
                Method = GetHttpMethod(context),
                RequestUri = targetUri,
                Headers = { Host = targetUri.Host }
            };

            AddHeaders(requestMessage, context);
            AddContent(requestMessage, context);

            return requestMessage;
        }

        private static HttpMethod GetHttpMethod(IOwinContext context)
        {
            // Any other method, such as PATCH, throws NotImplementedException and fails the
            // request.
            switch (context.Request.Method.ToUpper())
            {
                case "GET": return HttpMethod.Get;                 
                case "PUT": return HttpMethod.Put;
                case "POST": return HttpMethod.Post;
                case "DELETE": return HttpMethod.Delete;
                case "HEAD": return HttpMethod.Head;
                case "OPTIONS": return HttpMethod.Options;
                case "TRACE": return HttpMethod.Trace;
                default: throw new NotImplementedException("Provided HTTP method: " + context.Request.Method + " has not been handled.");
            }
        }

        private static void AddHeaders(HttpRequestMessage requestMessage, IOwinContext context)
        {
            foreach (var header in context.Request.Headers)
            {
                // The target's Host is set with the request; Mono's client would send the caller's
                // Host beside it in one header, which the target refuses.
                if (string.Equals(header.Key, "Host", System.StringComparison.OrdinalIgnoreCase))
                    continue;
                // Content headers such as Content-Type aren't accepted in request headers here, so
                // Content-Type is added in AddContent instead.
                requestMessage.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        private static void AddContent(HttpRequestMessage requestMessage, IOwinContext context)
        {
            var method = context.Request.Method;

            // A body is attached for every method except GET, HEAD and TRACE, so DELETE and
            // OPTIONS forward their body stream too.
            if (!(Microsoft.AspNetCore.Http.HttpMethods.IsGet(method)
                || Microsoft.AspNetCore.Http.HttpMethods.IsHead(method)
                || Microsoft.AspNetCore.Http.HttpMethods.IsTrace(method)))
            {
                var streamContent = new StreamContent(context.Request.Body);
                requestMessage.Content = streamContent;
                requestMessage.Content.Headers.TryAddWithoutValidation("Content-Type", context.Request.ContentType);
            }
        }

        /// <summary>
        /// Response headers and content headers are kept in separate collections, so both are
        /// copied; AppendValues adds to any value already on the response.
        /// </summary>
        private static void AddResponseHeaders(IOwinContext context, HttpResponseMessage responseMessage)
        {
            foreach (var respHeader in responseMessage.Headers)
            {
                context.Response.Headers.AppendValues(respHeader.Key, respHeader.Value.ToArray());
            }

            foreach (var respHeader in responseMessage.Content.Headers)
            {
                context.Response.Headers.AppendValues(respHeader.Key, respHeader.Value.ToArray());
            }
        }
    }
}
