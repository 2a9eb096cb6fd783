/*
 * Failure reasons for clearing a token.
 */
namespace Tallarel.Core.Domain.Model.Courier.Users;

public enum ClearTokenError
{
    InvalidToken,
    TokenNotFound,
    IncorrectRequest,
    NotFound
}
