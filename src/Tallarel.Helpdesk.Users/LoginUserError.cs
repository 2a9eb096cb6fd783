/*
 * Lists the reasons a login attempt with credentials can be rejected.
 */
namespace Tallarel.Helpdesk.Users
{
  public enum LoginUserError
  {
    InvalidCredentials,
    UserNotActive,
    UserDisabled
  }
}
