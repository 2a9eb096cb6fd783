/*
 * Lists the ways replacing a password with a reset token can fail.
 */
namespace Tallarel.Helpdesk.Users
{
  public enum SetNewPasswordError
  {
    InvalidToken,
    TokenExpired,
    InvalidPassword,
    UserDisabled
  } 
}
