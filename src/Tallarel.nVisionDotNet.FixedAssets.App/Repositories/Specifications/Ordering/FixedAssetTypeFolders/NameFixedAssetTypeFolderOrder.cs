/*
 * Sort order for fixed asset type folders by Name, with the direction chosen by the constructor.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssetTypeFolders;

public sealed class NameFixedAssetTypeFolderOrder : AOrder<FixedAssetTypeFolder, string>
{
    public NameFixedAssetTypeFolderOrder(bool asc = true) : base(asc) { }
    /// <summary>
    /// Null and empty names both become the empty string, so they share one sort key.
    /// </summary>
    public override Expression<Func<FixedAssetTypeFolder, string>> OrderFunc => x => 
        string.IsNullOrEmpty(x.Name) ? string.Empty : x.Name;
}
