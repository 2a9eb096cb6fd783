/*
 * Lists the reasons a password reset token can fail validation.
 */
namespace Tallarel.Helpdesk.Users
{
  public enum ValidatePasswordResetTokenError
  {
    InvalidToken,
    UserDisabled
  }
}
