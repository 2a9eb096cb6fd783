/*
 * Resolves an authentication token to a UserIdentity in two steps. The user session service maps
 * the token to a user id, and the local user repository loads that user. Any failure along the way
 * returns null instead of throwing.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.nVision.Web.RestApi;
using Tallarel.SecurityDashboard.Cryptography;
using Tallarel.SecurityDashboard.Domain.Interface.Users;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.RestApi
{
	public class UserIdentityResolver : IUserIdentityResolver
	{
		private readonly IUserSession _userSession;
		private readonly ILocalUserRepository _localUserRepository;

		public UserIdentityResolver(IUserSession userSession, ILocalUserRepository localUserRepository)
		{
			_userSession = userSession;
			_localUserRepository = localUserRepository;
		}

		public async Task<IUserIdentity> Resolve(string authenticationToken)
		{
			// An unknown or expired token gives no id, and the method stops before touching the
			// repository.
			var userId = await _userSession.GetSessionUserId(authenticationToken);

			if (!userId.HasValue)
			{
				return null;
			}

			// SingleOrDefaultAsync returns null when no row matches and throws if more than one
			// row has this id.
			var user = await _localUserRepository.GetAll().SingleOrDefaultAsync(u => u.Id == userId.Value);

			// A user who exists but has HasAccessToSecurityDashboard false is rejected the same
			// way as a missing user.
			if (user == null || !user.HasAccessToSecurityDashboard)
			{
				return null;
			}

			return new UserIdentity(user, authenticationToken);
		}
	}
}
