/*
 * Paged query for fixed assets that pairs a filter object with an ordering object. Every filter
 * and ordering member is nullable, so a caller sets only the criteria and sort columns it needs.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Queries;

public record GetFixedAssetsQuery(FixedAssetFiltering Filter, FixedAssetOrdering Order)
    : PageQueryV2<FixedAssetDto>;

public class FixedAssetOrdering
{
    public OrderDirection? Id { get; init; }

    public OrderDirection? Name { get; init; }

    public OrderDirection? Type { get; init; }

    public OrderDirection? Status { get; init; }

    public OrderDirection? TicketCount { get; init; }

    /// <summary>
    /// ResponsibleUser and OwnerDepartment sort by related entities, which FixedAssetDto exposes as
    /// nullable objects, so some assets may have no value in these columns.
    /// </summary>
    public OrderDirection? ResponsibleUser { get; init; }

    public OrderDirection? SerialNumber { get; init; }

    public OrderDirection? InventoryNumber { get; init; }

    public OrderDirection? OwnerDepartment { get; init; }
}

public class FixedAssetFiltering
{
    /// <summary>
    /// Phrase names no field, unlike the three phrase members below it, which each name the field
    /// they target.
    /// </summary>
    public string? Phrase { get; init; }

    public string? NamePhrase { get; init; }

    public string? SerialNumberPhrase { get; init; }

    public string? InventoryNumberPhrase { get; init; }

    public int? TypeId { get; init; }

    public int? TypeFolderId { get; init; }

    public int? StatusId { get; init; }

    public int? ResponsibleUserId { get; init; }

    public int? OwnerHostId { get; init; }

    public int? OwnerDepartmentId { get; init; }
}
