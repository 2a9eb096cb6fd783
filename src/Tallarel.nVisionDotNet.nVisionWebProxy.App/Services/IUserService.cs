/*
 * Declares the user account operations the web proxy app relies on. These cover starting a
 * password reset, setting a new password from a reset token, validating that token, and completing
 * a user's profile details.
 */
using Tallarel.nVisionDotNet.Common.Domain.License;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.Services;

public interface IUserService
{
    Task ResetPasswordAsync(string userNameOrEmail, NVisionActiveModules module, string ipAddress, string operatingSystem, CancellationToken cancellationToken = default);
    Task SetNewPasswordAsync(string passwordResetToken, string newPassword, CancellationToken cancellationToken = default);
    Task ValidatePasswordResetTokenAsync(string token, CancellationToken cancellationToken = default);
    Task ComplementUserAsync(int userId, string fullName, string email, string newPassword, string reNewPassword, CancellationToken cancellationToken = default);
}
