/*
 * Remote authentication contract for listing domains, logging in and logging out by session id.
 * Login reports its outcome through a ResultOrError typed with LoginUserError and string.
 */
using Tallarel.Core.Domain.Model.Courier.Results;
using Tallarel.Core.Domain.Model.Courier.Users;

namespace Tallarel.Core.Domain.Interface.Courier.Modules
{
    public interface IAuthenticationRemoteModule
    {
        string[] GetDomains();

        ResultOrError<LoginUserError, string> LoginUser(
            string emailOrUsername,
            string password,
            string domain,
            bool rememberMe
        );

        void Logout(string sessionId);
    }
}
