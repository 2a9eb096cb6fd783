using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Services;

/// <summary>
/// Provides methods for managing and modifying user accounts.
/// </summary>
public interface IUserService
{
    /// <summary>
    /// Activates a user account using the specified activation token.
    /// </summary>
    /// <param name="activationToken">The token.</param>
    /// <param name="cancellationToken">The token.</param>
    /// <returns>A <see cref="Task"/> that represents the asynchronous operation.</returns>
    Task ActivateUserAsync(string activationToken, CancellationToken cancellationToken = default);

    /// <summary>
    /// Changes the password for the specified user using the provided old and new passwords.
    /// </summary>
    /// <param name="userId">The unique identifier of the user whose password is to be changed.</param>
    /// <param name="oldPassword">The current password for the user. This value cannot be null.</param>
    /// <param name="newPassword">The new password to set for the user. This value cannot be null.</param>
    /// <param name="sessionId">The identifier of the current user session. This value cannot be null.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task that represents the asynchronous password change operation.</returns>
    Task ChangePasswordAsync(
        int userId,
        string oldPassword,
        string newPassword,
        string sessionId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Permanently removing user's password and clear the password expiration wall.
    /// </summary>
    /// <param name="token">The token identifying the request.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A <see cref="Task"/> that represents the asynchronous operation.</returns>
    Task ClearPasswordAsync(string token, CancellationToken cancellationToken = default);
   }
