/*
 * Turns a login failure value into an exception. Every branch throws, so the method never returns
 * normally. A missing identifier becomes a validation error, unknown username, wrong password and
 * inactive account each become a forbidden error carrying the matching authentication code, and
 * any other value raises an out-of-range exception.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Authentication;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Enums;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Authentication.Extensions;

public static class LoginUserErrorExceptions
{
    public static void ThrowException(this LoginUserError error)
    {
        switch (error)
        {
            case LoginUserError.MissingEmailOrUsername:
                throw new ValidationException(error.ToString());
            case LoginUserError.UsernameNotFound:
                // The message argument is an empty string, so only the error code tells these
                // forbidden cases apart.
                throw new ForbiddenException<AuthenticationErrorCode>(
                    AuthenticationErrorCode.UsernameNotFound, string.Empty);
            case LoginUserError.IncorrectPassword:
                throw new ForbiddenException<AuthenticationErrorCode>(
                    AuthenticationErrorCode.IncorrectPassword, string.Empty);
            case LoginUserError.InactiveAccount:
                throw new ForbiddenException<AuthenticationErrorCode>(
                    AuthenticationErrorCode.InactiveAccount, string.Empty);
            default:
                throw new ArgumentOutOfRangeException(nameof(LoginUserError), error.ToString());
        }
    }
}
