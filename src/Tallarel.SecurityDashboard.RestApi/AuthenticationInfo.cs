/*
 * Carries the two caller identities a request may hold, a signed-in user and a shared-dashboard
 * session, and either may be null.
 */
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.RestApi
{
	public class AuthenticationInfo
	{
		public AuthenticationInfo(UserIdentity userIdentity, ISharedDashboardIdentity sharedDashboardIdentity)
		{
			UserIdentity = userIdentity;
			SharedDashboardIdentity = sharedDashboardIdentity;
		}

		public ISharedDashboardIdentity SharedDashboardIdentity { get; }
		public UserIdentity UserIdentity { get; }
	}
}
