/*
 * Named folder grouping asset types. Items is the other side of FixedAssetType.Folder and is not
 * filled by this class.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

public class FixedAssetTypeFolder : IEntity<int>
{
    public int Id { get; private set; }
    public string Name { get; private set; } = default!;

    public ICollection<FixedAssetType> Items { get; private set; } = default!;
}
