/*
 * Authenticates requests with a session token taken from the nVisionSessionToken cookie or,
 * failing that, from a bearer Authorization header. The token goes to the session cache service,
 * and Run supplies its session result. Run looks up the user id, builds a principal with UserId,
 * SessionToken and role claims, and marks the user online in each presence service. A missing
 * token gives no result, an invalid session gives a failure, and a valid one gives a ticket under
 * the current scheme name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Models;
using Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Services;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Services.Users;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Authentication
{
    public sealed class CustomAuthenticationHandler : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        private IUserService userService;
        private IUserSessionCacheService userSessionCacheService;
        private IEnumerable<IUserPresenceService> uerPresenceServices;

        public CustomAuthenticationHandler(
            IOptionsMonitor<AuthenticationSchemeOptions> options,
            ILoggerFactory logger,
            UrlEncoder encoder,
            IUserService userService,
            IUserSessionCacheService userSessionCacheService,
            IEnumerable<IUserPresenceService> uerPresenceServices)
            : base(options, logger, encoder)
        {
            this.userService = userService;
            this.userSessionCacheService = userSessionCacheService;
            this.uerPresenceServices = uerPresenceServices;
        }

        protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            // The cookie wins, so the header is read only when the cookie is absent or empty.
            string token = GetTokenFromCookie() ?? GetBearerTokenFromHeader();

            if (string.IsNullOrEmpty(token))
            {
                // NoResult means no token was offered, not that a token was rejected.
                return AuthenticateResult.NoResult();
            }

            // Run is handed over as the callback that builds a result for this token.
            var result = await userSessionCacheService.GetOrCreate(token, Run);
            if (result.IsValid == false)
            {
                // The null-forgiving operators assume an invalid result carries a reason and a
                // valid one carries a principal.
                return AuthenticateResult.Fail(result.FailureReason!);
            }

            return AuthenticateResult.Success(
                    new AuthenticationTicket(result.Principal!, Scheme.Name)
                    );
        }

        private string? GetBearerTokenFromHeader()
        {
            if (!Context.Request.Headers.TryGetValue("Authorization", out var value))
            {
                return null;
            }

            // Only the first Authorization header value is examined.
            var authorization = value.FirstOrDefault();
            if (string.IsNullOrEmpty(authorization)
                || !authorization.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // For example, "Bearer abc123" is sliced from index 6 to " abc123" and trimmed to
            // "abc123", while "Bearer   " trims to empty and gives null.
            string token = authorization["bearer".Length..].Trim();
            if (!string.IsNullOrEmpty(token))
            {
                return token;
            }

            return null;
        }

        private string? GetTokenFromCookie()
        {
            // An empty cookie value counts as absent, so the header can still supply the token.
            if (Context.Request.Cookies.TryGetValue("nVisionSessionToken", out var token) == false || string.IsNullOrEmpty(token))
            {
                return null;
            }
            return token;
        }

        private async Task<UserSessionResult> Run(string token)
        {
            var userId = await userService.GetUserIdBySessionIdAsync(token);
            // An unknown session id yields an Invalid result, which HandleAuthenticateAsync turns
            // into a failure.
            if (userId.HasValue == false)
            {
                return UserSessionResult.Invalid("User is not authenticated.");
            }

            var claims = new List<Claim>()
            {
                new("UserId", userId.Value.ToString()),
                new("SessionToken", token),
            };

            var claimRoles = await userService.GetUserClaimRolesAsync(userId.Value);
            claims.AddRange(claimRoles);

            var identity = new ClaimsIdentity(claims, Scheme.Name);
            var principal = new ClaimsPrincipal(identity);

            // Each presence service is awaited in turn before the success result is returned.
            foreach (var presenceService in uerPresenceServices)
            {
                await presenceService.MarkUserOnlineAsync(userId.Value);
            }

            return UserSessionResult.Success(userId.Value, principal);
        }
    }
}
