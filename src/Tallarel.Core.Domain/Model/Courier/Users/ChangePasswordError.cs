/*
 * Failure reasons a password change can report, covering account state, password rules, session
 * and authorization checks, and clashes over a unique name or email.
 */
namespace Tallarel.Core.Domain.Model.Courier.Users;

public enum ChangePasswordError
{
    UserNotFound,
    UserDisabled,
    UserNotActive,
    InvalidPassword,
    InvalidNewPasswordRequirements,
    ActiveDirectoryAccount,
    SessionCookieExpired,
    Unauthorized,
    IncorrectOldPassword,
    PasswordNonCompliant,
    NotUniqueUserName,
    NotUniqueEmail
}
