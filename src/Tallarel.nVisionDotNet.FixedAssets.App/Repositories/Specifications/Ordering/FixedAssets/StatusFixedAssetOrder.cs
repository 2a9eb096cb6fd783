/*
 * Sorts fixed assets by the Order value of their status, breaking ties by asset name, with one
 * direction applied to both keys.
 */
using System.Linq;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssets;

/// <summary>
/// Ordering by status, then by name
/// </summary>
public readonly struct StatusFixedAssetOrder : IOrder<FixedAsset>
{
    private readonly bool _asc;

    public StatusFixedAssetOrder(bool asc = true)
    {
        _asc = asc;
    }

    public IOrderedQueryable<FixedAsset> ToOrderExpression(IQueryable<FixedAsset> list)
    {
        // Ascending puts the lowest status Order first, with names A to Z; descending flips both
        // keys, so names within one status run Z to A.
        if (_asc)
        {
            return list
                .OrderBy(t => t.Status.Order)
                .ThenBy(t => t.Name);
        }

        return list
            .OrderByDescending(t => t.Status.Order)
            .ThenByDescending(t => t.Name);
    }
}
