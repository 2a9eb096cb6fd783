/*
 * Turns an authentication token into a request identity: the session service supplies the user id,
 * the local user repository supplies the user, and a user without access is treated like an
 * unknown token.
 */
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.nVision.Web.RestApi;
using System.Data.Entity;
using System.Threading.Tasks;

namespace Tallarel.BusinessView.RestApi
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
            var userId = await _authenticationService.GetSessionUserId(authenticationToken);

            if (userId == null)
                return null;

            // SingleOrDefaultAsync gives null when no user has the id and throws if more than one
            // does.
            var user = await _localUserRepository.GetAll().SingleOrDefaultAsync(u => u.Id == userId.Value);

            // Returning null here, as for an unknown session, means the token produces no
            // identity.
            if (user == null || user.HasAccessToSmartTime == false)
                return null;

            return new UserIdentity(user, authenticationToken);
        }
    }
}
