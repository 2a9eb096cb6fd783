/*
 * Lists the reasons a password reset request can be refused, including directory accounts.
 */
namespace Tallarel.Helpdesk.Users
{
  public enum ResetPasswordError
  {
    UserNotFound,
    UserDisabled,
    UserNotActive,
    ActiveDirectoryAccount
  }
}
