/*
 * Describes a type folder together with the read-only collection of simple type entries it
 * contains.
 */
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

public class FixedAssetTypeFolderWithItemsDto
{
    public required int Id { get; init; }

    public required string Name { get; init; }

    public required IReadOnlyCollection<FixedAssetTypeSimpleDto> Items { get; init; }
}
