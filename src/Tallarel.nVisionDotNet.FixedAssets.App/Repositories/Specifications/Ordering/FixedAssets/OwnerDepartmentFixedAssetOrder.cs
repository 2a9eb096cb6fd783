/*
 * Sorts fixed assets by the owning department's name and then by asset name, both in the same
 * direction, building the ordered query directly instead of through a single key expression.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssets;

public readonly struct OwnerDepartmentFixedAssetOrder(bool asc = true) : IOrder<FixedAsset>
{
    public IOrderedQueryable<FixedAsset> ToOrderExpression(IQueryable<FixedAsset> list) => 
        asc ? 
            list.OrderBy(t => t.OwnerDepartment.Name)
                .ThenBy(t => t.Name) 
            : 
                   
            list.OrderByDescending(t => t.OwnerDepartment.Name)
                .ThenByDescending(t => t.Name); 
}
