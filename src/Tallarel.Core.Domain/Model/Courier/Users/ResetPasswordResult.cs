/*
 * Pairs a password reset token with the integer id of its user.
 */
namespace Tallarel.Core.Domain.Model.Courier.Users {
    public class ResetPasswordResult {
        public string PasswordResetToken { get; set; }
        public int UserId { get; set; }
    }
}
