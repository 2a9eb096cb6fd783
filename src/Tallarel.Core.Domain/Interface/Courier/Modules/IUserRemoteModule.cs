/*
 * Remote user-account contract covering activation by token, password change, completing a user's
 * name, email and password, end-user creation, password reset requests, and setting or validating
 * a reset token. It also looks up the superadmin id, one user by id, or all users. Each call that
 * can fail reports through a ResultOrError typed with its own error enum.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain.Model.Courier.Results;
using Tallarel.Core.Domain.Model.Courier.Users;
using Tallarel.Core.Domain.Model.Users;

namespace Tallarel.Core.Domain.Interface.Courier.Modules
{
    public interface IUserRemoteModule
    {
        ResultOrError<ActivateUserError> ActivateUser(string activationToken);

        ResultOrError<ChangePasswordError> ChangePassword(
            int userId,
            string oldPassword,
            string newPassword,
            string sessionId
        );

        ResultOrError<ComplementUserError> ComplementUser(int userId, string fullName, string email, string newPassword);

        ResultOrError<CreateEndUserError, RemoteUser> CreateEndUser(string email, string fullName, string password);

        int GetSuperadminId();

        RemoteUser GetUserById(int id);

        IEnumerable<RemoteUser> GetUsers();

        ResultOrError<ResetPasswordError, ResetPasswordResult> ResetPassword(string userNameOrEmail);

        ResultOrError<SetNewPasswordError> SetNewPassword(string passwordResetToken, string newPassword);

        ResultOrError<ValidatePasswordResetTokenError> ValidatePasswordResetToken(string token);
    }
}
