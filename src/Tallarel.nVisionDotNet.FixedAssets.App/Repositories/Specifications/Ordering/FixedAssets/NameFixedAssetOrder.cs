/*
 * Sort order for fixed assets by Name, with the direction chosen by the constructor.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssets;

public sealed class NameFixedAssetOrder : AOrder<FixedAsset, string>
{
    public NameFixedAssetOrder(bool asc = true) : base(asc) { }
    /// <summary>
    /// Null and empty names collapse to the empty string so they sort as one key.
    /// </summary>
    public override Expression<Func<FixedAsset, string>> OrderFunc => x => 
        string.IsNullOrEmpty(x.Name) ? string.Empty : x.Name;
}
