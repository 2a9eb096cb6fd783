/*
 * Local authentication contract for listing domains, logging in with a string result, logging out
 * by session id, and resolving a session to a nullable user id.
 */
using System.Threading.Tasks;

namespace Tallarel.Core.Domain.Interface.Users
{
    public interface IAuthenticationService
    {
        string[] GetDomains();

        Task<int?> GetSessionUserId(string sessionId);

        string LoginUser(string emailOrUsername, string password, string domain, bool rememberMe);

        void Logout(string sessionId);
    }
}
