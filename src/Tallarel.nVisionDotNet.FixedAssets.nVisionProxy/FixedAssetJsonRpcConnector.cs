/*
 * Gives the app typed access to the server's fixed assets. Each public method waits for the base
 * connector's proxy to the "fixedAssets" endpoint and forwards the call to the matching
 * IFixedAssetServerProxy method. In the other direction, LocalRpcTargets hands the base class the
 * notification service, built from the service provider, as the local object that takes the
 * server's calls.
 */
using Tallarel.nVisionDotNet.Common.App.Decorators;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions.Models.Responses;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.FixedAssets.nVisionProxy;

/// <summary>
/// Connects to the "fixedAssets" endpoint and exposes the fixed asset notification service so the
/// server can report changes back into this process.
/// </summary>
public sealed class FixedAssetJsonRpcConnector(
    IOptions<JsonRpcSettings> settings,
    ILogger<FixedAssetJsonRpcConnector> logger,
    IServiceProvider serviceProvider)
    : JsonRpcConnector<IFixedAssetServerProxy>(ConnectorRelativeUri, settings, logger), IFixedAssetConnector
{
    public const string ConnectorRelativeUri = "fixedAssets";

    /// <summary>
    /// Built anew on each read, so each read yields a fresh decorator around the same service
    /// provider.
    /// </summary>
    protected override IReadOnlyCollection<LocalRpcTarget> LocalRpcTargets =>
    [
        new LocalRpcTarget(ServiceScopeWrappedDecorator<IFixedAssetNotificationService, IFixedAssetNotificationService>.Create(serviceProvider))
    ];

    public async Task<RemoteFixedAsset?> GetFixedAssetByIdAsync(int id, CancellationToken cancellationToken = default)
    {
        var rpc = await GetProxyAsync();
        // GetProxyAsync takes no token, so the cancellation token reaches only the remote call.
        return await rpc.GetFixedAssetById(id, cancellationToken);
    }

    public async Task<RemoteFixedAssetListResponse> GetFixedAssetsAsync(CancellationToken cancellationToken = default)
    {
        var rpc = await GetProxyAsync();
        return await rpc.GetFixedAssets(cancellationToken);
    }
}
