/*
 * Describes a fixed asset type without its folder; it is the item shape inside a folder listing.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

public class FixedAssetTypeSimpleDto
{
    public required int Id { get; init; }

    public required string Name { get; init; }

    public required FixedAssetTypeCategory Category { get; init; }

    public required bool Builtin { get; init; }
}
