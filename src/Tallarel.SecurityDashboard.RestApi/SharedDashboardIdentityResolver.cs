/*
 * Builds a shared-dashboard identity from a session id by asking the authentication service for
 * the current session.
 */
using Tallarel.nVision.Web.RestApi;
using Tallarel.SecurityDashboard.Dashboard;

namespace Tallarel.SecurityDashboard.RestApi
{
	public class SharedDashboardIdentityResolver : ISharedDashboardIdentityResolver
	{
		private readonly ISharedDashboardAuthenticationService _dashboardAuthenticationService;

		public SharedDashboardIdentityResolver(ISharedDashboardAuthenticationService sharedDashboardAuthenticationService)
		{
			_dashboardAuthenticationService = sharedDashboardAuthenticationService;
		}

		public  ISharedDashboardIdentity Resolve(string sessionId)
		{
			// The session is stored exactly as the service returns it, even when it is null.
			// WebApiControllerExtensions treats a null Session as not authenticated.
			var session =  _dashboardAuthenticationService.GetCurrentSession(sessionId);
			return new SharedDashboardIdentity(session, sessionId);
		}
	}
}
