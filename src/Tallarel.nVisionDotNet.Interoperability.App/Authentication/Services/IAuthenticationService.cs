namespace Tallarel.nVisionDotNet.Interoperability.App.Authentication.Services;

/// <summary>
/// Service for handling authentication operations.
/// </summary>
public interface IAuthenticationService
{
    /// <summary>
    /// Gets all available authentication domains.
    /// </summary>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <returns>An array of authentication domain names.</returns>
    Task<string[]> GetDomainsAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Logs in a user with the specified credentials.
    /// </summary>
    /// <param name="emailOrUsername">The email address or username of the user.</param>
    /// <param name="password">The password of the user.</param>
    /// <param name="domain">The authentication domain to use.</param>
    /// <param name="rememberMe">Whether to remember the login session.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <returns>The session ID if successful; otherwise an exception is thrown.</returns>
    Task<string> LoginUserAsync(
        string emailOrUsername,
        string password,
        string? domain,
        bool rememberMe,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Logs in a user using an authorization code, e.g. received from a QR code.
    /// </summary>
    /// <param name="authorizationCode">The authorization code.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <returns>The session ID if successful, null otherwise.</returns>
    Task<string?> LoginByCodeAsync(string authorizationCode, CancellationToken cancellationToken = default);

    /// <summary>
    /// Logs out a user session.
    /// </summary>
    /// <param name="sessionId">The session ID to log out.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    Task LogoutAsync(string sessionId, CancellationToken cancellationToken = default);
}
