/*
 * Wraps the assets returned by a list request, and List must be set at creation.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions.Models.Responses;

public class RemoteFixedAssetListResponse
{ 
    public required ICollection<RemoteFixedAsset> List { get; init; }
}
