/*
 * Failure reasons when checking a password reset token.
 */
namespace Tallarel.Core.Domain.Model.Courier.Users;

public enum ValidatePasswordResetTokenError
{
    InvalidToken,
    UserDisabled,
    TokenDoesNotExists,
    Expired
}
