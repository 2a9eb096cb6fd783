/*
 * Passes authentication calls to the connector, wrapping the arguments in request objects.
 * Password login and code login report failure differently. Password login turns an error into an
 * exception through the login error mapping. Code login logs a warning and returns null, both for
 * an error in the response and for any thrown exception. Domain lookup and logout hand the
 * connector's result straight back to the caller.
 */
using System.Diagnostics.CodeAnalysis;
using Tallarel.nVisionDotNet.Interoperability.App.Authentication.Extensions;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Extensions;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Interoperability.App.Authentication.Services;

/// <summary>
/// Service for handling authentication operations.
/// </summary>
public class AuthenticationService : IAuthenticationService
{
    private IAuthenticationConnector _authenticationConnector;
    private readonly ILogger<AuthenticationService> _logger;

    /// <inheritdoc cref="AuthenticationService"/>
    public AuthenticationService(IAuthenticationConnector authenticationConnector,
                                 ILogger<AuthenticationService> logger)
    {
        _authenticationConnector = authenticationConnector;
        _logger = logger;
    }

    /// <inheritdoc/>
    public async Task<string[]> GetDomainsAsync(
        CancellationToken cancellationToken = default)
    {
        return await _authenticationConnector.GetDomainsAsync(cancellationToken);
    }

    /// <inheritdoc/>
    public async Task<string> LoginUserAsync(
        string emailOrUsername,
        string password,
        string? domain,
        bool rememberMe,
        CancellationToken cancellationToken = default)
    {
        var response = await _authenticationConnector.LoginUserAsync(new LoginUserRequest()
        {
            EmailOrUsername = emailOrUsername,
            Domain = domain,
            Password = password,
            RememberMe = rememberMe
        }, cancellationToken);

        // The handler passed to GetResult throws the validation or forbidden exception mapped from
        // the login error value rather than returning anything.
        return response.GetResult(error => error.ThrowException());
    }

    /// <inheritdoc/>
    public async Task<string?> LoginByCodeAsync(string authorizationCode,
                                                CancellationToken cancellationToken = default)
    {
        // Every exception is caught here, including cancellation, so callers see null for any
        // failure and must check for it.
        try
        {
            var response = await _authenticationConnector.LoginByCodeAsync(new LoginByCodeRequest()
            {
                AuthorizationCode = authorizationCode
            }, cancellationToken);

            // An error in the response is logged with its value and reported as null instead of
            // being thrown, unlike LoginUserAsync.
            if (response.Error is not null)
            {
                _logger.LogWarning("Failed to log in by authorization code: {Error}.", response.Error);
                return null;
            }

            return response.Result;
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Failed to log in by authorization code.");
            return null;
        }
    }

    /// <inheritdoc/>
    public async Task LogoutAsync(string sessionId,
                                  CancellationToken cancellationToken = default)
    {
        // The connector's outcome is not inspected, so logout reports nothing back to the caller.
        await _authenticationConnector.LogoutAsync(new LogoutRequest()
        {
            SessionId = sessionId
        }, cancellationToken);
    }
}
