/*
 * Paged query for fixed asset types, narrowed by an optional folder id and sorted by optional id
 * and name directions.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

public record GetFixedAssetTypesQuery(FixedAssetTypeFiltering Filter, FixedAssetTypeOrdering Order)
    : PageQueryV2<FixedAssetTypeDto>;

public class FixedAssetTypeOrdering
{
    public OrderDirection? Id { get; init; }

    public OrderDirection? Name { get; init; }
}

public class FixedAssetTypeFiltering
{
    /// <summary>
    /// Null leaves the folder unspecified, so no folder id is passed to narrow the result.
    /// </summary>
    public int? FolderId { get; init; }
}
