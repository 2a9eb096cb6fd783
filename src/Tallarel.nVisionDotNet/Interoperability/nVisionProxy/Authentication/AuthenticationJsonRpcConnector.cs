/*
 * Forwards authentication calls to a JSON-RPC proxy that the base connector supplies under the
 * relative URI below: listing domains, logging in by user credentials or by code, and logging out.
 * Each method awaits GetProxyAsync for the proxy and then awaits the matching proxy call. The
 * request and cancellation token pass straight through, and the result comes back unchanged.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Enums;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Common;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Authentication;

public sealed class AuthenticationJsonRpcConnector(
    IOptions<JsonRpcSettings> settings,
    ILogger<AuthenticationJsonRpcConnector> logger)
    : JsonRpcConnector<IAuthenticationServerProxy>(ConnectorRelativeUri, settings, logger), IAuthenticationConnector
{
    /// <summary>
    /// Public constant that the primary constructor hands to the base connector as its relative
    /// URI.
    /// </summary>
    public const string ConnectorRelativeUri = "authentication";

    public async Task<string[]> GetDomainsAsync(CancellationToken cancellationToken = default)
    {
        // The cancellation token reaches only the remote call, not the proxy lookup.
        return await (await GetProxyAsync()).GetDomains(cancellationToken);
    }

    public async Task<GenericResponse<LoginUserError, string>> LoginUserAsync(LoginUserRequest request,
        CancellationToken cancellationToken = default)
    {
        return await (await GetProxyAsync()).LoginUser(request, cancellationToken);
    }

    public async Task<GenericResponse<LoginByCodeError, string>> LoginByCodeAsync(LoginByCodeRequest request,
        CancellationToken cancellationToken = default)
    {
        return await (await GetProxyAsync()).LoginByCode(request, cancellationToken);
    }

    public async Task LogoutAsync(LogoutRequest request, CancellationToken cancellationToken = default)
    {
        await (await GetProxyAsync()).Logout(request, cancellationToken);
    }
}
