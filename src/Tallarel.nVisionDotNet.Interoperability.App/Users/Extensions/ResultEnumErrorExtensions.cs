/*
 * Turns error enum values returned by user operations into the application's exception types, with
 * one extension method per enum. Each method is a switch in which every branch throws, so a call
 * never returns normally and can serve as the last step after a failed result. Input and not-found
 * errors become validation exceptions whose message is the enum member name. Rights and password
 * problems become forbidden exceptions tagged with a UserErrorCode, and an existing operator
 * becomes a conflict. Any value without its own case falls to ArgumentOutOfRangeException.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Extensions;

public static class ResultEnumErrorExtensions
{
    /// <summary>
    /// Example: CreateEndUserError.FsUserNotFound throws a ValidationException with the message
    /// "FsUserNotFound".
    /// </summary>
    public static void ThrowException(this CreateEndUserError error)
    {
        switch (error)
        {
            // Both cases fall through to the same throw; only the message text, taken from
            // ToString, differs.
            case CreateEndUserError.InvalidArgument:
            case CreateEndUserError.FsUserNotFound:
                throw new ValidationException(error.ToString());
            case CreateEndUserError.OperatorAlreadyExists:
                throw new ConflictException<UserErrorCode>(
                    UserErrorCode.AlreadyExists,
                    error.ToString());
            case CreateEndUserError.InsufficientRights:
                throw new ForbiddenException<UserErrorCode>(
                    UserErrorCode.InsufficientRights,
                    error.ToString());
            // Reached by any value without a case, such as an integer cast to the enum that has no
            // named member; its ToString is then the number, for example "99". The parameter name
            // passed is the enum type's name, not the argument's.
            default:
                throw new ArgumentOutOfRangeException(
                    nameof(CreateEndUserError),
                    error.ToString());
        }
    }

    /// <summary>
    /// Only two members are mapped, and both map to validation errors; every other value goes to
    /// the default branch.
    /// </summary>
    public static void ThrowException(this ActivateUserError error)
    {
        switch (error)
        {
            case ActivateUserError.InvalidArgument:
            case ActivateUserError.OperatorNotFound:
                throw new ValidationException(error.ToString());
            default:
                throw new ArgumentOutOfRangeException(
                    nameof(ActivateUserError),
                    error.ToString());
        }
    }

    public static void ThrowException(this ChangePasswordError error)
    {
        switch (error)
        {
            // Unlike the other branches, this one carries neither an error code nor a message.
            case ChangePasswordError.NotAuthenticated:
                throw new UnauthorizedException();
            // The next three cases share the forbidden exception type and differ only by
            // UserErrorCode, which is the single field that tells insufficient rights, a wrong
            // current password and a weak new password apart.
            case ChangePasswordError.InsufficientRights:
                throw new ForbiddenException<UserErrorCode>(
                    UserErrorCode.InsufficientRights,
                    error.ToString());
            case ChangePasswordError.InvalidCurrentPassword:
                throw new ForbiddenException<UserErrorCode>(
                    UserErrorCode.InvalidCurrentPassword,
                    error.ToString());
            case ChangePasswordError.WeakPassword:
                throw new ForbiddenException<UserErrorCode>(
                    UserErrorCode.WeakPassword,
                    error.ToString());
            // NotWinAuthUser is treated as bad input, alongside InvalidArgument, rather than as a
            // rights failure.
            case ChangePasswordError.InvalidArgument:
            case ChangePasswordError.NotWinAuthUser:
                throw new ValidationException(error.ToString());
            default:
                throw new ArgumentOutOfRangeException(
                    nameof(ChangePasswordError),
                    error.ToString());
        }
    }

    /// <summary>
    /// TokenNotFound is reported as a validation error, not as a missing resource.
    /// </summary>
    public static void ThrowException(this ClearTokenError error)
    {
        switch (error)
        {
            case ClearTokenError.InvalidArgument:
            case ClearTokenError.TokenNotFound:
                throw new ValidationException(error.ToString());
            default:
                throw new ArgumentOutOfRangeException(
                    nameof(ClearTokenError),
                    error.ToString());
        }
    }
}
