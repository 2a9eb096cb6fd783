/*
 * Lookup row for an asset status, holding display order, texts, an integer color and a default
 * flag; no code here sets its values.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

public class FixedAssetStatus : IEntity<int>
{
    public int Id { get; private set; }
    public int Order { get; private set; }
    public string Description { get; private set; } = default!;
    public string Text { get; private set; } = default!;
    public int Color { get; private set; }
    public bool Default { get; private set; }
}
