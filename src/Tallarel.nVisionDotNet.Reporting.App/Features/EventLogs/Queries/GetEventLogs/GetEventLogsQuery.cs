/*
 * Describes a paged request for EventLogDto items, with paging inherited from PageQuery and each
 * filter nullable and init-only, so a caller sets only the criteria it needs when building the
 * query.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Domain.EventLogs;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.EventLogs.Queries.GetEventLogs;

public record GetEventLogsQuery : PageQuery<EventLogDto>
{
    /// <summary>
    /// The two date bounds are independent, so either may be given alone.
    /// </summary>
    public DateTime? CreatedDateFrom { get; init; }

    public DateTime? CreatedDateTo { get; init; }

    public int? CreatedBy { get; init; }

    public string? CreatedByName { get; init; }

    public bool? System { get; init; }

    public EventName? Name { get; init; }

    public Guid? EntityId { get; init; }

    public EntityType? EntityType { get; init; }

    public string? EntityName { get; init; }

    public string? Sort { get; init; }
}
