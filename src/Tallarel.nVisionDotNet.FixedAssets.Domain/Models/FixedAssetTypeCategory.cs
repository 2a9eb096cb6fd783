/*
 * Kinds of asset type, numbered 0 to 3 in declared order.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

public enum FixedAssetTypeCategory
{
    FixedAsset = 0,
    User,
    License,
    Group
}
