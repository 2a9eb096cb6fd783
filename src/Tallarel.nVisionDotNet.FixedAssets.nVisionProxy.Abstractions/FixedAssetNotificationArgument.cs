/*
 * Value-type payload that carries the id of one changed fixed asset.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions;

public struct FixedAssetNotificationArgument
{ 
    public int FixedAssetId { get; set; }
}
