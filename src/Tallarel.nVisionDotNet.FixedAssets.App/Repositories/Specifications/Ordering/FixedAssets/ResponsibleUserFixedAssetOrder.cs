/*
 * Sorts fixed assets by the responsible user's display name, taking FullName, or UserName when
 * FullName is null or empty.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssets;

public readonly struct ResponsibleUserFixedAssetOrder(bool asc = true) : IOrder<FixedAsset>
{
    /// <summary>
    /// Ties are broken by asset name ascending in both branches; e.g. descending puts a user named
    /// Zoe before one named Adam, while each user's assets still run from A to Z.
    /// </summary>
    public IOrderedQueryable<FixedAsset> ToOrderExpression(IQueryable<FixedAsset> list) => 
        asc ? 
            list.OrderBy(t => string.IsNullOrEmpty(t.ResponsibleUser.FullName) ? t.ResponsibleUser.UserName : t.ResponsibleUser.FullName)
                .ThenBy(t => t.Name) 
            : 
            list.OrderByDescending(t => string.IsNullOrEmpty(t.ResponsibleUser.FullName) ? t.ResponsibleUser.UserName : t.ResponsibleUser.FullName)
                .ThenBy(t => t.Name);
}
