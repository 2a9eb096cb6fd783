/*
 * Lists the ways activating a user by token can fail.
 */
namespace Tallarel.Helpdesk.Users
{
  public enum ActivateUserError
  {
    InvalidToken,
    TokenExpired
  }
}
