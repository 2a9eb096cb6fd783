/*
 * Identifies a fixed asset type folder by its id and name only.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

public class FixedAssetTypeFolderDto
{
    public required int Id { get; init; }

    public required string Name { get; init; }
}
