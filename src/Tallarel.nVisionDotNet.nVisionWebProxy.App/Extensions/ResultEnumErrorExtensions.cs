/*
 * Converts the error enums returned by the user connector into exceptions, with one ThrowException
 * overload per enum. Every overload throws on every path. Input errors become ValidationException,
 * and refused operations become ForbiddenException or ConflictException carrying a UserErrorCode.
 * A missing user during complement becomes NotFoundException, and any value not listed falls to
 * ArgumentOutOfRangeException. UserService passes these overloads as the error callbacks to
 * GetResult and ThrowIfError.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;
using FluentValidation;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.Extensions;

public static class ResultEnumErrorExtensions
{
    /// <summary>
    /// In UserService, UserNotFound for the SmartTime and AdminCenter modules is handled before
    /// this mapping is reached, so only other modules get the ValidationException below.
    /// </summary>
    public static void ThrowException(this ResetPasswordError error)
    {
        switch (error)
        {
            case ResetPasswordError.UserNotFound:
                throw new ValidationException(error.ToString());
            case ResetPasswordError.UserNameOrEmailRequired:
                throw new ForbiddenException<UserErrorCode>(UserErrorCode.InvalidToken, error.ToString());
            case ResetPasswordError.TooManyPasswordResetTokenRequestsInLastHours:
                throw new ForbiddenException<UserErrorCode>(UserErrorCode.TooManyPasswordResetTokenRequestsInLastHours, error.ToString());
            case ResetPasswordError.AdminUserIsNotAllowedToResetPassword:
                throw new ForbiddenException<UserErrorCode>(UserErrorCode.UserIsAdmin, error.ToString());
            default:
                // Unlisted values, including any added to the enum later, throw with the enum type
                // name as the parameter name and the value's name as the message.
                throw new ArgumentOutOfRangeException(nameof(ResetPasswordError), error.ToString());
        }
    }

    public static void ThrowException(this SetNewPasswordError error)
    {
        switch (error)
        {
            // The three presence and length errors fall through to one ValidationException, so
            // they share a single mapping.
            case SetNewPasswordError.NewPasswordRequired:
            case SetNewPasswordError.NewPasswordLengthSmallerThanMinCharacterCount:
            case SetNewPasswordError.NewPasswordLengthGreaterThanMaxCharacterCount:
                throw new ValidationException(error.ToString());
            case SetNewPasswordError.PasswordResetTokenHasExpired:
                throw new ForbiddenException<UserErrorCode>(UserErrorCode.InvalidToken, error.ToString());
            default:
                throw new ArgumentOutOfRangeException(nameof(SetNewPasswordError), error.ToString());
        }
    }

    public static void ThrowException(this ValidatePasswordResetTokenError error)
    {
        switch (error)
        {
            case ValidatePasswordResetTokenError.PasswordResetTokenRequired:
                throw new ValidationException(error.ToString());
            case ValidatePasswordResetTokenError.PasswordResetTokenHasExpired:
                throw new ForbiddenException<UserErrorCode>(UserErrorCode.InvalidToken, error.ToString());
            default:
                throw new ArgumentOutOfRangeException(nameof(ValidatePasswordResetTokenError), error.ToString());
        }
    }

    /// <summary>
    /// userId is used only in the UserNotFound case, where the NotFoundException for User is built
    /// from the id rather than from the enum name.
    /// </summary>
    public static void ThrowException(this ComplementUserError error, int userId)
    {
        switch (error)
        {
            case ComplementUserError.FullNameRequired:
                throw new ValidationException(error.ToString());
            // An already complemented user is reported with the InvalidToken code rather than a
            // code of its own.
            case ComplementUserError.UserAlreadyComplemented:
                throw new ForbiddenException<UserErrorCode>(UserErrorCode.InvalidToken, error.ToString());
            case ComplementUserError.UserIsNotComplementable:
                throw new ForbiddenException<UserErrorCode>(UserErrorCode.UserIsNotComplementable, error.ToString());
            case ComplementUserError.UserIsAdmin:
                throw new ForbiddenException<UserErrorCode>(UserErrorCode.UserIsAdmin, error.ToString());
            case ComplementUserError.UserNotFound:
                throw new NotFoundException<User, int>(userId);
            case ComplementUserError.FullNameAlreadyExists:
                // A duplicate full name is the only case in the file that maps to
                // ConflictException.
                throw new ConflictException<UserErrorCode>(UserErrorCode.FullNameAlreadyExists, error.ToString());
            default:
                throw new ArgumentOutOfRangeException(nameof(ComplementUserError), error.ToString());
        }
    }
}
