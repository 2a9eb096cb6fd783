/*
 * Sort order for fixed assets by integer Id, ascending by default; the asset specification uses it
 * for Id ordering and when no ordering is set.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssets;

public sealed class IdFixedAssetOrder : AOrder<FixedAsset, int>
{
    public IdFixedAssetOrder(bool asc = true) : base(asc) { }
    public override Expression<Func<FixedAsset, int>> OrderFunc => x => x.Id;
}
