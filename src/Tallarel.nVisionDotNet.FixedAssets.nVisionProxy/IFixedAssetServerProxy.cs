using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions.Models.Responses;

namespace Tallarel.nVisionDotNet.FixedAssets.nVisionProxy;

/// <summary>
/// Fixed assets on the nVision server. Method names are matched by name on the server.
/// </summary>
public interface IFixedAssetServerProxy : IDisposable
{
    Task<RemoteFixedAsset?> GetFixedAssetById(int id, CancellationToken cancellationToken = default);

    Task<RemoteFixedAssetListResponse> GetFixedAssets(CancellationToken cancellationToken = default);
}
