/*
 * Pairs a shared-dashboard session with the session id it was looked up by. Both values are fixed
 * at construction.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.RestApi
{
	public class SharedDashboardIdentity : ISharedDashboardIdentity
	{
		public SharedDashboardIdentity(SharedDashboardSession session, string sessionId)
		{
			SessionId = sessionId;
			Session = session;
		}

		public SharedDashboardSession Session { get; }
		public string SessionId { get; }
	}
}
