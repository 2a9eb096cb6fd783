/*
 * Sort order for fixed asset type folders by their integer Id, ascending unless false is passed;
 * the folder specification uses it for Id ordering and as its default.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssetTypeFolders;

public sealed class IdFixedAssetTypeFolderOrder : AOrder<FixedAssetTypeFolder, int>
{
    public IdFixedAssetTypeFolderOrder(bool asc = true) : base(asc) { }
    public override Expression<Func<FixedAssetTypeFolder, int>> OrderFunc => x => x.Id;
}
