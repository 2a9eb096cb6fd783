/*
 * Holds the user id and password reset token that a reset request returns.
 */
namespace Tallarel.Helpdesk.Users
{
    public class ResetPasswordResult
    {
        public int UserId { get; set; }
        public string PasswordResetToken { get; set; }
    }
}
