/*
 * Contract for reading fixed assets from a remote source: one asset by id, or the whole list
 * wrapped in a response object, with each call cancellable.
 */
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions.Models.Responses;

namespace Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions;

public interface IFixedAssetConnector
{
    /// <summary>
    /// The result may be null, so callers must check it before use.
    /// </summary>
    public Task<RemoteFixedAsset?> GetFixedAssetByIdAsync(int id, 
        CancellationToken cancellationToken = default);

    public Task<RemoteFixedAssetListResponse> GetFixedAssetsAsync
        (CancellationToken cancellationToken = default);
}
