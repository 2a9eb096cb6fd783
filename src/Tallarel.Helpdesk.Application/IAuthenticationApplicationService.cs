/*
 * Contract for logging in with credentials, domain and a remember flag, and for logging out by
 * session id.
 */
namespace Tallarel.Helpdesk.Application
{
    public interface IAuthenticationApplicationService
    {
        string Login(string login, string password, string domain, bool rememberMe);

        void Logout(string sessionId);
    }
}
