/*
 * Returns an already completed task holding a null identity, whatever the authentication token is.
 */
using System.Threading.Tasks;
using Tallarel.nVision.Web.RestApi;

namespace Tallarel.nVision.Web.Service.RestApiHost
{
    public class UserIdentityResolver : IUserIdentityResolver
    {
        public Task<IUserIdentity> Resolve(string authenticationToken)
        {
            return Task.FromResult<IUserIdentity>(null);
        }
    }
}
