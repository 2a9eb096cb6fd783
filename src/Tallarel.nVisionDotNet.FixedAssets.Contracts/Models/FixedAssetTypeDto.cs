/*
 * Describes a fixed asset type with its name, builtin flag and containing folder. It uses the
 * domain's category enum directly rather than a separate contract type.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

public class FixedAssetTypeDto
{
    public required int Id { get; init; }

    public required string Name { get; init; }

    public required FixedAssetTypeCategory Category { get; init; }

    public required bool Builtin { get; init; }

    public required FixedAssetTypeFolderDto Folder { get; init; }
}
