/*
 * Password reset request failures: seven members numbered 0 to 6. Appending new members keeps
 * existing integer values stable.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;

public enum ResetPasswordError
{
    UserNotFound,
    UserDisabled,
    UserNotActive,
    ActiveDirectoryAccount,
    UserNameOrEmailRequired,
    TooManyPasswordResetTokenRequestsInLastHours,
    AdminUserIsNotAllowedToResetPassword,
}
