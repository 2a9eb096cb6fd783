/*
 * Exposes user operations that combine the remote user module with the local user cache: sign-up,
 * password reset, activation and reads. Remote calls return ResultOrError values, which are
 * unwrapped with ThrowIfError or ThrowOrGetResult. Each call passes one of the GetException
 * overloads, picked by the error enum type, to turn an error code into an exception. Reads go only
 * to the local repository, so they see the non-deleted users a refresh has copied in. After a
 * successful sign-up or activation, the local cache is refreshed so that later reads include the
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.EventBus;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.Helpdesk.Users.LocalUserCache;
using Tallarel.Helpdesk.Users.RemoteModuleAdapters;
using Tallarel.Helpdesk.Users.Results;

namespace Tallarel.Helpdesk.Users
{
    internal class UserService : IUserService
    {
        private readonly IUserRemoteModule _remote;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly ILocalUserCacheFacade _localUserCache;
        private readonly IEventBus _eventBus;

        public UserService(IUserRemoteModule remote, ILocalUserRepository localUserRepository,
            ILocalUserCacheFacade localUserCache, IEventBus eventBus)
        {
            _remote = remote;
            _localUserRepository = localUserRepository;
            _localUserCache = localUserCache;
            _eventBus = eventBus;
        }

        public User CreateEndUser(string email, string fullName, string password)
        {
            var createUserResult = _remote.CreateEndUser(email, fullName, password);
            // The remote module creates the account; if it returns an error code, that code
            // becomes an exception here and nothing local changes.
            var result = createUserResult.ThrowOrGetResult(GetException);

            // The new user is copied into the local store before UserRegistered is raised with the
            // user's activation token.
            _localUserCache.RefreshUser(result.Id);
            _eventBus.Trigger(new UserRegistered(result.Id, result.ActivationToken));

            return result;
        }

        /// <summary>
        /// Invalid input or an existing user becomes ArgumentException&lt;string&gt;, and disabled
        /// registration becomes ForbiddenException. Any other code becomes
        /// ArgumentOutOfRangeException.
        /// </summary>
        private Exception GetException(CreateEndUserError error)
        {
            switch (error) {
                case CreateEndUserError.UserAlreadyExists:
                case CreateEndUserError.InvalidPassword:
                case CreateEndUserError.InvalidEmail:
                    return new ArgumentException<string>(error.ToString());
                case CreateEndUserError.RegisteringUsersDisabled:
                    return new ForbiddenException(error.ToString());
                default:
                    return new ArgumentOutOfRangeException("error", error.ToString());
            }
        }

        public IQueryable<User> GetUsers()
        {
            var users = _localUserRepository.GetAll();
            return users;
        }

        public IQueryable<User> GetUsers(IEnumerable<IFilter<User>> filters)
        {
            // Each filter adds one Where on top of the previous query, so every filter must hold.
            // An empty sequence returns GetUsers() unchanged, ordered by Id.
            var users = filters
                .Aggregate(GetUsers(), (current, filter) => current.Where(filter.Filter));

            return users;
        }

        public IQueryable<User> GetUsersByRole(UserRole userRole)
        {
            var users = _localUserRepository.GetByRole(userRole);
            return users;
        }

        public User Get(int id)
        {
            return _localUserRepository.Get(id);
        }

        public bool TryGetUser(int id, out User user)
        {
            return _localUserRepository.TryGet(id, out user);
        }

        public void ResetPassword(string userNameOrEmail)
        {
            var resetPasswordResultOrError = _remote.ResetPassword(userNameOrEmail);
            var resetPasswordResult = resetPasswordResultOrError.ThrowOrGetResult(GetException);
            
            // A successful result without a token is rejected before any event is raised.
            if (string.IsNullOrEmpty(resetPasswordResult.PasswordResetToken)) {
                throw new ArgumentException<ResetPasswordResult>("Result does not contain valid token");
            }

            // The token travels only with the event; nothing about the reset is stored locally.
            _eventBus.Trigger(new PasswordResetRequested(resetPasswordResult.UserId, 
                    resetPasswordResult.PasswordResetToken));
        }

        /// <summary>
        /// An unknown user gives NotFoundException. Disabled, inactive or Active Directory accounts
        /// give ForbiddenException.
        /// </summary>
        private Exception GetException(ResetPasswordError error)
        {
            switch (error) {
                case ResetPasswordError.UserNotFound:
                    return new NotFoundException<User>();
                case ResetPasswordError.UserDisabled:
                case ResetPasswordError.UserNotActive:
                case ResetPasswordError.ActiveDirectoryAccount:
                    return new ForbiddenException(error.ToString());
                default:
                    return new ArgumentOutOfRangeException("error", error.ToString());
            }
        }

        public void ValidatePasswordResetToken(string token)
        {
            // On success nothing is returned; an error code is thrown as an exception.
            _remote.ValidatePasswordResetToken(token)
                .ThrowIfError(GetException);
        }

        private Exception GetException(ValidatePasswordResetTokenError error)
        {
            switch (error) {
                case ValidatePasswordResetTokenError.InvalidToken:
                    return new ArgumentException<string>(error.ToString());
                case ValidatePasswordResetTokenError.UserDisabled:
                    return new ForbiddenException(error.ToString());
                default:
                    // This default throws ArgumentOutOfRangeException from inside the mapper
                    // instead of returning it, so the same exception type reaches the caller
                    // either way.
                    throw new ArgumentOutOfRangeException("error", $"Invalid error : {error}");
            }
        }

        public void SetNewPassword(string token, string newPassword)
        {
            var setNewPasswordResultOrError = _remote.SetNewPassword(token, newPassword);
            // Success carries no result to return, so only the error is checked.
            setNewPasswordResultOrError.ThrowIfError(GetException);
        }

        private Exception GetException(SetNewPasswordError error)
        {
            switch(error) {
                case SetNewPasswordError.InvalidToken:
                case SetNewPasswordError.TokenExpired:
                case SetNewPasswordError.InvalidPassword:
                    return new ArgumentException<string>(error.ToString());
                case SetNewPasswordError.UserDisabled:
                    return new ForbiddenException(error.ToString());
                default:
                    return new ArgumentOutOfRangeException("error", error.ToString());
            }
        }

        public void ActivateUser(string activationToken)
        {
            var activateUserResultOrError = _remote.ActivateUser(activationToken);
            activateUserResultOrError.ThrowIfError(GetException);

            // Only the token is known here, so the whole local cache is refreshed rather than a
            // single user.
            _localUserCache.Refresh();
        }

        private Exception GetException(ActivateUserError error)
        {
            switch(error) {
                case ActivateUserError.InvalidToken:
                case ActivateUserError.TokenExpired:
                    return new ArgumentException<string>(error.ToString());
                default:
                    return new ArgumentOutOfRangeException("error");
            }
        }

        public int GetSuperadminId()
        {
            // Answered by the remote module directly, not from the local cache.
            return _remote.GetSuperadminId();
        }
    }
}
