/*
 * Sort order for fixed asset types by integer Id, ascending by default; the type specification
 * uses it for Id ordering and as its fallback.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssetTypes;

public sealed class IdFixedAssetTypeOrder : AOrder<FixedAssetType, int>
{
    public IdFixedAssetTypeOrder(bool asc = true) : base(asc) { }
    public override Expression<Func<FixedAssetType, int>> OrderFunc => x => x.Id;
}
