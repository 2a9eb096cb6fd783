/*
 * Extracts the token from a "Bearer <token>" Authorization header and hands it to the subclass's
 * Resolve to get a user identity.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Tallarel.nVision.Web.RestApi
{
    public abstract class BaseUserIdentityResolver : IUserIdentityResolver
    {
        public abstract Task<IUserIdentity> Resolve(string authenticationToken);

        public Task<IUserIdentity> ResolveFromAuthorizationHeader(string authorizationHeader)
        {
            // Only word characters may follow the single space, so "Bearer abc_1" matches but
            // "Bearer a.b" or "bearer abc" does not.
            var match = Regex.Match(authorizationHeader, @"^Bearer (\w+)$");
            if (!match.Success)
            {
                // A malformed header gives a null identity, not an exception.
                return Task.FromResult<IUserIdentity>(null);
            }

            var token = match.Groups[1].Value;
            return Resolve(token);
        }
    }
}
