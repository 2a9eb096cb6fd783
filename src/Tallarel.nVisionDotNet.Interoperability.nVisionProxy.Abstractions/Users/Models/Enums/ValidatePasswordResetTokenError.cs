/*
 * Reset token validation failures: four members numbered 0 to 3 in order.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;

public enum ValidatePasswordResetTokenError
{
    InvalidToken,
    UserDisabled,
    PasswordResetTokenRequired,
    PasswordResetTokenHasExpired,
}
