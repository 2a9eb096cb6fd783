/*
 * Turns an authentication token into an IUserIdentity. The authentication service maps the token
 * to a session user id, the local user repository loads that user, and the result pairs the user
 * with the token. A null result means the token could not be resolved.
 */
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.nVision.Web.RestApi;

namespace Tallarel.Helpdesk.RestApi
{
    public class UserIdentityResolver : IUserIdentityResolver
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly ILocalUserRepository _localUserRepository;

        public UserIdentityResolver(IAuthenticationService authenticationService, ILocalUserRepository localUserRepository)
        {
            _authenticationService = authenticationService;
            _localUserRepository = localUserRepository;
        }

        public async Task<IUserIdentity> Resolve(string authenticationToken)
        {
            int? userId = await _authenticationService.GetSessionUserId(authenticationToken);
            // A token with no session ends here, before any repository query.
            if (!userId.HasValue)
            {
                return null;
            }

            User user = await _localUserRepository.GetAll().FirstOrDefaultAsync(u => u.Id == userId.Value);
            // A session whose user id has no matching local user also yields null.
            return user == null ? null : new UserIdentity(user, authenticationToken);
        }
    }
}
