/*
 * Sort order for fixed asset types by Name, with the direction chosen by the constructor.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssetTypes;

public sealed class NameFixedAssetTypeOrder : AOrder<FixedAssetType, string>
{
    public NameFixedAssetTypeOrder(bool asc = true) : base(asc) { }
    /// <summary>
    /// Null names are mapped to the empty string so they sort together with empty names under one
    /// key.
    /// </summary>
    public override Expression<Func<FixedAssetType, string>> OrderFunc => x => 
        string.IsNullOrEmpty(x.Name) ? string.Empty : x.Name;
}
