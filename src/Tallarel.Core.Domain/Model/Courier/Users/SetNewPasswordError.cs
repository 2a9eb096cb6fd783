/*
 * Failure reasons for setting a new password from a reset token.
 */
namespace Tallarel.Core.Domain.Model.Courier.Users;

public enum SetNewPasswordError
{
    InvalidToken,
    TokenExpired,
    InvalidPassword,
    UserDisabled,
    NotFound,
    WrongNotification,
    Changed,
    Expired
}
