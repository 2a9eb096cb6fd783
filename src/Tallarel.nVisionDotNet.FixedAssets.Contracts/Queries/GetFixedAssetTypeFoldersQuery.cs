/*
 * Paged query for type folders with their items, sorted by the optional directions set in
 * FixedAssetTypeFolderOrdering.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

public record GetFixedAssetTypeFoldersQuery(FixedAssetTypeFolderOrdering Order)
    : PageQueryV2<FixedAssetTypeFolderWithItemsDto>;

public class FixedAssetTypeFolderOrdering
{
    /// <summary>
    /// Each direction is nullable, so a caller can leave either column without a sort direction.
    /// </summary>
    public OrderDirection? Id { get; init; }

    public OrderDirection? Name { get; init; }
}
