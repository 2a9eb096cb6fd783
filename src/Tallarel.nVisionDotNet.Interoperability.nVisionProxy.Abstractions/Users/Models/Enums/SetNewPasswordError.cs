/*
 * Failures when setting a new password: eight members numbered 0 to 7, with InvalidToken as the
 * default value.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;

public enum SetNewPasswordError
{
    InvalidToken,
    TokenExpired,
    InvalidPassword,
    UserDisabled,
    NewPasswordRequired,
    NewPasswordLengthSmallerThanMinCharacterCount,
    NewPasswordLengthGreaterThanMaxCharacterCount,
    PasswordResetTokenHasExpired,
}
