using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssetStatuses;

/// <summary>
/// Order by order of fixed asset status (will be ordered by asc or desc)
/// </summary>
public sealed class OrderFixedAssetStatusOrder : AOrder<FixedAssetStatus, int>
{
    public OrderFixedAssetStatusOrder(bool asc = true) : base(asc)
    {
    }

    /// <summary>
    /// Statuses are ranked by their Order column, not by id or name. Asking for ascending puts the
    /// lowest Order value first.
    /// </summary>
    public override Expression<Func<FixedAssetStatus, int>> OrderFunc => x => x.Order;
}
