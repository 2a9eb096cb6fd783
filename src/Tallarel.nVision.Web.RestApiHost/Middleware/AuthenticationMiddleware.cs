/*
 * Attaches a user identity to the OWIN context when the request carries a session token, then
 * passes the request on. The token comes from a cookie whose name depends on ConnectPro mode, or
 * else from an "Authorization: Bearer" header. The resolver and the config are taken from the
 * container stored on the context, so the middleware that stores it must run earlier. A request
 * without a token continues with no identity; this stage never rejects a request.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.RestApi;
using Tallarel.nVision.Web.RestApi.Extensions;
using Castle.Windsor;
using Microsoft.Owin;

namespace Tallarel.nVision.Web.RestApiHost.Middleware
{
    [ExcludeFromCodeCoverage] 
    public sealed class AuthenticationMiddleware : BaseMiddleware
    {
        public const string SessionTokenCookie = "nVisionSessionToken";
        public const string ConnectProSessionTokenCookie = "ConnectProSessionToken";
        public const string AuthorizationHeader = "Authorization";

        public AuthenticationMiddleware(OwinMiddleware next) : base(next)
        {
        }

        public override async Task Invoke(IOwinContext context)
        {
            var container = GetContainer(context);
            // Resolved per request from the container on the context.
            var userIdentityResolver = container.Resolve<IUserIdentityResolver>();

            // The cookie wins when both a cookie and a header are present.
            var sessionToken = GetTokenFromCookie(context, container.Resolve<IActiveModulesConfig>())
                               ?? GetTokenFromHeader(context);

            if (!string.IsNullOrEmpty(sessionToken))
            {
                // The result of Resolve is stored on the context as returned, without checks.
                var userIdentity = await userIdentityResolver.Resolve(sessionToken);
                context.SetUserIdentity(userIdentity);
            }

            await Next.Invoke(context);
        }

        public static string GetSessionTokenCookieName(IActiveModulesConfig config)
        {
            // Any value other than false selects the ConnectPro cookie name.
            if (config.ConnectProMode == false)
            {
                return SessionTokenCookie;
            }

            return ConnectProSessionTokenCookie;
        }

        private string GetTokenFromCookie(IOwinContext context, IActiveModulesConfig config)
        {
            var sessionTokenCookie = context.Request.Cookies[GetSessionTokenCookieName(config)];
            if (!string.IsNullOrEmpty(sessionTokenCookie))
            {
                return sessionTokenCookie;
            }

            // A missing or empty cookie gives null, so the header is tried next.
            return null;
        }

        private string GetTokenFromHeader(IOwinContext context)
        {
            var authorizationHeader = context.Request.Headers[AuthorizationHeader];

            if (string.IsNullOrEmpty(authorizationHeader))
            {
                return null;
            }

            // The scheme is case-sensitive and needs exactly one space, and the token may hold
            // only letters, digits and underscores: "Bearer abc123" yields "abc123", while "bearer
            // abc123" or "Bearer abc-123" yields null.
            var m = Regex.Match(authorizationHeader, @"^Bearer (\w+)$");
            if (!m.Success)
            {
                return null;
            }

            return m.Groups[1].Value;
        }
    }
}
