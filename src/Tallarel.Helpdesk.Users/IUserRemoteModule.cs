/*
 * Declares user operations on a remote store: creating end users, listing and fetching users, the
 * superadmin id, and password reset and activation. Each failure comes back as a ResultOrError
 * carrying the matching error enum.
 */
using System.Collections.Generic;

using Tallarel.Helpdesk.Users.Results;

namespace Tallarel.Helpdesk.Users
{
  using RemoteModuleAdapters;

  public interface IUserRemoteModule
  {
    ResultOrError<CreateEndUserError, RemoteUser> CreateEndUser(string email, string fullName, string password);

    IEnumerable<RemoteUser> GetUsers();
    RemoteUser GetUserById(int id);

    int GetSuperadminId();

    ResultOrError<ResetPasswordError, ResetPasswordResult> ResetPassword(string userNameOrEmail);
    /// <summary>
    /// Validation and setting a new password take the same reset token, but only SetNewPassword can
    /// report expiry or a rejected password.
    /// </summary>
    ResultOrError<ValidatePasswordResetTokenError> ValidatePasswordResetToken(string token);
    ResultOrError<SetNewPasswordError> SetNewPassword(string passwordResetToken, string newPassword);
    ResultOrError<ActivateUserError> ActivateUser(string activationToken);
  }
}
