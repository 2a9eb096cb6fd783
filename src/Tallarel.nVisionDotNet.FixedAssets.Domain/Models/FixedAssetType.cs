/*
 * Lookup row for an asset type with its category and built-in flag, and with its folder given both
 * as an id and as an object.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

public class FixedAssetType : IEntity<int>
{
    public int Id { get; private set; }
    public string Name { get; private set; } = default!;
    public FixedAssetTypeCategory Category { get; private set; }
    public bool Builtin { get; private set; }
    public int FolderId { get; private set; }
    public FixedAssetTypeFolder Folder { get; private set; } = default!;
}
