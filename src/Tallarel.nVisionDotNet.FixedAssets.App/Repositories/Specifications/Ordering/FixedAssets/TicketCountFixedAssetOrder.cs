/*
 * Sorts fixed assets by how many ticket links each has, breaking ties by asset name.
 */
using System.Linq;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssets;

/// <summary>
/// Ordering by number of tickets assigned to fixed asset
/// </summary>
public readonly struct TicketCountFixedAssetOrder : IOrder<FixedAsset>
{
    private readonly bool _asc;

    public TicketCountFixedAssetOrder(bool asc = true)
    {
        _asc = asc;
    }

    public IOrderedQueryable<FixedAsset> ToOrderExpression(IQueryable<FixedAsset> list)
    {
        // Only the count key flips: in both directions ties go by name ascending, so two assets
        // with 3 tickets each list "Desk" before "Printer".
        if (!_asc)
        {
            return list
                .OrderByDescending(t => t.TicketAssets.Count())
                .ThenBy(t => t.Name);
        }

        return list
            .OrderBy(t => t.TicketAssets.Count())
            .ThenBy(t => t.Name);
    }
}
