/*
 * Failure reasons for username or email login, numbered from 0. Reordering members changes their
 * integer values.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Enums;

public enum LoginUserError
{
    InvalidCredentials,
    UserNotActive,
    UserDisabled,
    Forbidden,
    MissingEmailOrUsername,
    UsernameNotFound,
    IncorrectPassword,
    InactiveAccount,
}
