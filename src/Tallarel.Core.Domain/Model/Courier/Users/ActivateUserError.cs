/*
 * Failure reasons for activating a user by token.
 */
namespace Tallarel.Core.Domain.Model.Courier.Users;

public enum ActivateUserError
{
    InvalidToken,
    TokenExpired,
    TokenNotFound
}
