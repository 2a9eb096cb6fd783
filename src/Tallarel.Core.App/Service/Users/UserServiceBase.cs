/*
 * Wraps calls to the remote user module and turns each failed result into an exception. Each
 * GetException overload maps one error enum to an exception type. Most input and token problems
 * become ArgumentException<string>, denied operations become ForbiddenException, missing users
 * become NotFoundException<CoreUser>, and unlisted values become ArgumentOutOfRangeException. The
 * operations pass GetException as a method group to ThrowIfError or ThrowOrGetResult, and the
 * overload used is the one whose parameter matches the error type that result carries.
 */
using System;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Model.Courier.Results;
using Tallarel.Core.Domain.Model.Courier.Users;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Core.App.Service.Users
{
    public abstract class UserServiceBase
    {
        /// <summary>
        /// Protected, so derived services can call remote operations that are not wrapped in this
        /// class.
        /// </summary>
        protected readonly IUserRemoteModule _remote;

        protected UserServiceBase(IUserRemoteModule remote)
        {
            _remote = remote;
        }

        /// <summary>
        /// The enum name becomes the message: for example, NotUniqueEmail yields
        /// ArgumentException&lt;string&gt; with message "NotUniqueEmail", while
        /// ForbiddenCreateEndUser yields ForbiddenException.
        /// </summary>
        protected Exception GetException(CreateEndUserError error)
        {
            switch (error)
            {
                case CreateEndUserError.TokenNotFound:
                case CreateEndUserError.InvalidToken:
                case CreateEndUserError.NotUniqueEmail:
                    return new ArgumentException<string>(error.ToString());
                case CreateEndUserError.ForbiddenCreateEndUser:
                    return new ForbiddenException(error.ToString());
                default:
                    return new ArgumentOutOfRangeException(nameof(error), error.ToString());
            }
        }

        protected Exception GetException(ActivateUserError error)
        {
            switch (error)
            {
                case ActivateUserError.TokenNotFound:
                case ActivateUserError.TokenExpired:
                    return new ArgumentException<string>(error.ToString());
                default:
                    // Unlike the other overloads, this one passes no message, so only the
                    // parameter name identifies the failure.
                    return new ArgumentOutOfRangeException(nameof(error));
            }
        }

        protected Exception GetException(SetNewPasswordError error)
        {
            switch (error)
            {
                case SetNewPasswordError.NotFound:
                case SetNewPasswordError.WrongNotification:
                case SetNewPasswordError.Changed:
                    return new ArgumentException<string>(error.ToString());
                // Expired is treated as a denial rather than bad input, unlike the other states
                // above.
                case SetNewPasswordError.Expired:
                    return new ForbiddenException(error.ToString());
                default:
                    return new ArgumentOutOfRangeException(nameof(error), error.ToString());
            }
        }

        protected Exception GetException(ChangePasswordError error)
        {
            switch (error)
            {
                // An expired session cookie is reported as a missing CoreUser rather than as a
                // denied change.
                case ChangePasswordError.SessionCookieExpired:
                    return new NotFoundException<CoreUser>();
                case ChangePasswordError.Unauthorized:
                case ChangePasswordError.IncorrectOldPassword:
                case ChangePasswordError.PasswordNonCompliant:
                    return new ForbiddenException(error.ToString());
                case ChangePasswordError.NotUniqueUserName:
                case ChangePasswordError.NotUniqueEmail:
                    return new ArgumentException<string>(error.ToString());
                default:
                    return new ArgumentOutOfRangeException(nameof(error), error.ToString());
            }
        }


        protected Exception GetException(ValidatePasswordResetTokenError error)
        {
            switch (error)
            {
                case ValidatePasswordResetTokenError.TokenDoesNotExists:
                    return new ArgumentException<string>(error.ToString());
                case ValidatePasswordResetTokenError.Expired:
                    return new ForbiddenException(error.ToString());
                default:
                    // This default throws ArgumentOutOfRangeException itself instead of returning
                    // it, so an unmapped value raises from inside the mapping call.
                    throw new ArgumentOutOfRangeException(nameof(error), $"Invalid error : {error}");
            }
        }

        protected Exception GetException(ResetPasswordError error)
        {
            switch (error)
            {
                case ResetPasswordError.UserNotFound:
                    return new NotFoundException<CoreUser>();
                case ResetPasswordError.UserDisabled:
                case ResetPasswordError.NotToBeReset:
                case ResetPasswordError.Unavailable:
                    return new ForbiddenException(error.ToString());
                default:
                    return new ArgumentOutOfRangeException(nameof(error), error.ToString());
            }
        }

        /// <summary>
        /// Token failures here use the dedicated InvalidTokenException and NotFoundTokenException
        /// types instead of the general argument and not-found exceptions.
        /// </summary>
        protected Exception GetException(ClearTokenError error)
        {
            switch (error)
            {
                case ClearTokenError.IncorrectRequest:
                    return new InvalidTokenException(error.ToString());
                case ClearTokenError.NotFound:
                    return new NotFoundTokenException(error.ToString());

                default:
                    return new ArgumentOutOfRangeException(nameof(error), error.ToString());
            }
        }


        public void ChangePassword(int userId, string oldPassword, string newPassword, string sessionId)
        {
            // ThrowIfError receives GetException(ChangePasswordError) through overload resolution;
            // on success nothing is returned.
            _remote.ChangePassword(userId, oldPassword, newPassword, sessionId).ThrowIfError(GetException);
        }

        public void SetNewPassword(string token, string newPassword)
        {
            _remote.SetNewPassword(token, newPassword).ThrowIfError(GetException);
        }

        public void ValidatePasswordResetToken(string token)
        {
            _remote.ValidatePasswordResetToken(token).ThrowIfError(GetException);
        }

        protected RemoteUser CreateRemoteUser(string email, string fullName, string password)
        {
            // ThrowOrGetResult yields the RemoteUser on success; a failure is mapped through the
            // CreateEndUserError overload.
            return _remote.CreateEndUser(email, fullName, password).ThrowOrGetResult(GetException);
        }

        protected ResetPasswordResult ResetRemotePassword(string userNameOrEmail)
        {
            // UserNotFound becomes NotFoundException<CoreUser>, while UserDisabled, NotToBeReset
            // and Unavailable all become ForbiddenException.
            return _remote.ResetPassword(userNameOrEmail).ThrowOrGetResult(GetException);
        }

    }
}
