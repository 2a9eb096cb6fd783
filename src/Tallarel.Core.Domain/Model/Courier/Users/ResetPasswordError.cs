/*
 * Failure reasons for requesting a password reset.
 */
namespace Tallarel.Core.Domain.Model.Courier.Users;

public enum ResetPasswordError
{
    UserNotFound,
    UserDisabled,
    UserNotActive,
    ActiveDirectoryAccount,
    NotToBeReset,
    Unavailable
}
