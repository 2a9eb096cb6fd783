/*
 * Exchanges an authorization code, sent in the query string of a GET request, for a session
 * cookie, then redirects to the same URL without that code. The middleware only acts on requests
 * that matched no endpoint or matched the SPA fallback endpoint. All other requests pass through
 * to the rest of the pipeline. The login result decides whether the session cookie is set or
 * cleared. A handled request ends with the redirect and never reaches the next middleware.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Interoperability.App.Authentication.Services;
using Tallarel.nVisionDotNet.WebApi.Extensions;
using Microsoft.Extensions.Primitives;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Tallarel.nVisionDotNet.Common.Api.Authentication;

namespace Tallarel.nVisionDotNet.WebApi.Middlewares
{
    public sealed class AuthorizationCodeMiddleware : IMiddleware
    {
        public const string AuthorizationCodeQueryParameterName = "authorization_code";

        private IAuthenticationService _authenticationService;

        public AuthorizationCodeMiddleware(IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;
        }

        public async Task InvokeAsync(HttpContext context, RequestDelegate next)
        {
            var endpoint = context.GetEndpoint();
            // A null endpoint counts as a candidate too, so both unrouted requests and SPA
            // fallback hits can be handled here.
            var isNonSpaFallbackEndpoint = endpoint is not null &&
                endpoint.Metadata.GetMetadata<SpaFallbackEndpointMetadata>() is null;

            if (isNonSpaFallbackEndpoint || !HttpMethods.IsGet(context.Request.Method) ||
                !context.Request.Query.TryGetValue(AuthorizationCodeQueryParameterName, out var authorizationCodeValue))
            {
                // Not our case, continue pipeline
                await next(context);
                return;
            }

            // A repeated parameter is joined with commas, so
            // "?authorization_code=a&authorization_code=b" yields "a,b".
            var code = authorizationCodeValue.ToString();

            if (string.IsNullOrEmpty(code))
            {
                // Invalid code value, continue pipeline.
                await next(context);
                return;
            }

            // Passing RequestAborted cancels the login if the client disconnects.
            string? token = await _authenticationService.LoginByCodeAsync(code, context.RequestAborted);

            if (token is null)
            {
                // Login failed
                context.Response.ClearSessionCookie(context.Request);
            }
            else
            {
                context.Response.SetSessionCookie(context.Request, token);
            }

            // Redirecting is required - allow request to be processed by frontend 
            context.Response.Redirect(BuildRedirectUriWithoutAuthorizationCode(context.Request));
        }

        /// <summary>
        /// For example, "/base" + "/page" with "?authorization_code=x&amp;tab=2" becomes
        /// "/base/page?tab=2". When no other parameters are left, QueryString.Create gives an empty
        /// string, so the result is just the path.
        /// </summary>
        private static string BuildRedirectUriWithoutAuthorizationCode(HttpRequest request)
        {
            var queryParams = QueryHelpers.ParseQuery(request.QueryString.Value);
            var redirectUri = queryParams
                .Where(pair => pair.Key != AuthorizationCodeQueryParameterName)
                .ToDictionary(pair => pair.Key, pair => pair.Value);

            var queryString = QueryString.Create(redirectUri);
            return $"{request.PathBase}{request.Path}{queryString}";
        }
    }
}
