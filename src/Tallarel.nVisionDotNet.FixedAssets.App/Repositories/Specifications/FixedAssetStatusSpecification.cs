/*
 * Specification for fixed asset statuses with no filters and one fixed ascending
 * OrderFixedAssetStatusOrder; Skip and Take only carry paging values.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications.Ordering.FixedAssetStatuses;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Specifications;

public class FixedAssetStatusSpecification : ISpecification<FixedAssetStatus>
{
    public int? Skip { get; set; }
    public int? Take { get; set; }

    public IEnumerable<IFilter<FixedAssetStatus>> AsEnumerableFilters()
    {
        // Yields an empty sequence, so every status passes.
        yield break;
    }

    public IOrder<FixedAssetStatus> OrderBy()
    {
        // Ignores any input and is always ascending.
        return new OrderFixedAssetStatusOrder(true);
    }
}
