/*
 * Sort order for fixed assets by InventoryNumber as stored, with no substitution for null or empty
 * values; the direction comes from the constructor argument.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssets;

public sealed class InventoryNumberFixedAssetOrder : AOrder<FixedAsset, string>
{
    public InventoryNumberFixedAssetOrder(bool asc = true) : base(asc) { }
    public override Expression<Func<FixedAsset, string>> OrderFunc => t => t.InventoryNumber;
}
