/*
 * Authenticates access to a shared dashboard from a link, a token and a session id, and reads or
 * ends sessions by their string id.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public interface ISharedDashboardAuthenticationService
    {
        DashboardAuthentication Authenticate(string link, string token, string sessionId);

        SharedDashboardSession GetCurrentSession(string sessionId);
        
        void LogOut(string sessionId);
    }
}
