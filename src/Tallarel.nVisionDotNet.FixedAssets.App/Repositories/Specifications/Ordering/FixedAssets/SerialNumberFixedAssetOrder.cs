using System;
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssets;

/// <summary>
/// Order by serial number of fixed asset (will be ordered by asc or desc)
/// </summary>
public sealed class SerialNumberFixedAssetOrder : AOrder<FixedAsset, string>
{
    public SerialNumberFixedAssetOrder(bool asc = true) : base(asc)
    {
    }

    /// <summary>
    /// The expression is handed to AOrder, which applies it ascending or descending according to
    /// the flag passed to the constructor.
    /// </summary>
    public override Expression<Func<FixedAsset, string>> OrderFunc => x => x.SerialNumber;
}
