/*
 * Adapts the remote-access JSON-RPC proxy to IRemoteAccessConnector. Each public method awaits
 * GetProxyAsync from the JsonRpcConnector base class. It then passes the caller's request and
 * token to the proxy call of the same name and returns that result unchanged. Nothing is caught,
 * so any failure in getting the proxy or in the remote call reaches the caller.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy;

/// <summary>
/// The settings and logger go straight to the base constructor, together with ConnectorRelativeUri,
/// which is the relative URI this connector hands to its base.
/// </summary>
public class RemoteAccessJsonRpcConnector(IOptions<JsonRpcSettings> settings
    , ILogger<RemoteAccessJsonRpcConnector> logger) : JsonRpcConnector<IRemoteAccessServerProxy>(ConnectorRelativeUri, settings, logger), IRemoteAccessConnector
{
    public const string ConnectorRelativeUri = "device/remoteAccess";

    public async Task<SessionListResponse> GetSessionsAsync(GetSessionsRequest request, CancellationToken cancellationToken = default)
    {
        // GetProxyAsync takes no token, so cancellation covers only the remote call below and not
        // the step that obtains the proxy.
        var rpc = await GetProxyAsync();
        return await rpc.GetSessions(request, cancellationToken);
    }

    public async Task<StartSessionResponse> StartSessionAsync(StartSessionRequest request, CancellationToken cancellationToken = default)
    {
        var rpc = await GetProxyAsync();
        return await rpc.StartSession(request, cancellationToken);
    }

    public async Task<StartSessionResponse> StartQuickHelpSessionAsync(StartQuickHelpSessionRequest request, CancellationToken cancellationToken = default)
    {
        var rpc = await GetProxyAsync();
        return await rpc.StartQuickHelpSession(request, cancellationToken);
    }

    public async Task<StartSessionResponse> ReconnectSessionAsync(ActiveVNCSessionRequest request, CancellationToken cancellationToken = default)
    {
        var rpc = await GetProxyAsync();
        return await rpc.ReconnectSession(request, cancellationToken);
    }

    public async Task<SetUserInteractionModeResponse> SetUserInteractionModeAsync(SetUserInteractionModeRequest request, CancellationToken cancellationToken = default)
    {
        var rpc = await GetProxyAsync();
        return await rpc.SetUserInteractionMode(request, cancellationToken);
    }

    public async Task<IReadOnlyCollection<OperatorUserInfo>> GetConnectedOperatorsAsync(ActiveVNCSessionRequest request, CancellationToken cancellationToken = default)
    {
        var rpc = await GetProxyAsync();
        // Unlike the other operations, this result is a plain read-only collection rather than a
        // response object.
        return await rpc.GetConnectedOperators(request, cancellationToken);
    }
}
