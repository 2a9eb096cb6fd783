/*
 * Declares session-based authentication: logging in to a domain, validating and ending sessions,
 * and getting the session's user.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users
{
  /// <summary>
  /// The out parameter lets each implementation choose its own login result type covariantly.
  /// </summary>
  public interface IAuthenticationModule<out TLoginUserResult>
  {
    string[] GetDomains();

    void Logout(string sessionId);
    bool ValidateSession(string sessionId);

    User GetCurrentUser(string sessionId);

    TLoginUserResult LoginUser(string emailOrUsername, string password, string domain, bool rememberMe);
  }
}
