/*
 * Turns a reports filtering contract, an optional ordering contract and operator group IDs into
 * the filter and order objects of a report query. AsEnumerableFilters yields one filter object per
 * populated criterion, in a fixed sequence. OrderBy chooses exactly one sort, falling back to a
 * default when none is requested. Skip and Take travel with the specification as paging values.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Orders;
using Tallarel.nVisionDotNet.Reporting.Contracts.Reports.Query;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications;

public class ReportSpecification : ISpecification<Report>
{
    /// null = no filtering
    /// empty array = operator has no permissions
    /// non-empty array = filter by specific operator group IDs
    public int[]? OperatorGroupIds { get; init; }

    public required ReportsFiltering Filters { get; init; }
    public ReportsOrdering? Orders { get; init; }

    /// <summary>
    /// Unlike the init-only criteria, Skip and Take have public setters, so paging can be changed
    /// after the specification is built.
    /// </summary>
    public int? Skip { get; set; }
    public int? Take { get; set; }

    /// <summary>
    /// An iterator, so Filters and OperatorGroupIds are read only when the caller enumerates, and
    /// each enumeration creates new filter objects.
    /// </summary>
    public IEnumerable<IFilter<Report>> AsEnumerableFilters()
    {
        // Yielded unconditionally, so every query built from this specification includes it
        // whatever Filters holds.
        yield return new SoftDeletedReportFilter();

        // Only null skips the permission filter; an empty array still yields it.
        if (OperatorGroupIds != null)
            yield return new OperatorPermissionReportFilter(OperatorGroupIds);

        if (Filters.TemplateId.HasValue)
            yield return new TemplateReportFilter(Filters.TemplateId.Value);

        if (Filters.ScheduleId.HasValue)
            yield return new ScheduleReportFilter(Filters.ScheduleId.Value);

        if (Filters.Trigger.HasValue)
            yield return new TriggerReportFilter(Filters.Trigger.Value);

        if (Filters.CreatedDateFrom != null)
            yield return new CreatedDateFromReportFilter(Filters.CreatedDateFrom.Value);

        if (Filters.CreatedDateTo != null)
            yield return new CreatedDateToReportFilter(Filters.CreatedDateTo.Value);

        if (Filters.ScheduleTimeFrom != null)
            yield return new ScheduleTimeFromReportFilter(Filters.ScheduleTimeFrom.Value);

        if (Filters.ScheduleTimeTo != null)
            yield return new ScheduleTimeToReportFilter(Filters.ScheduleTimeTo.Value);

        if(Filters.CompletedDateFrom != null)
            yield return new CompletedDateFromReportFilter(Filters.CompletedDateFrom.Value);

        if (Filters.CompletedDateTo != null)
            yield return new CompletedDateToReportFilter(Filters.CompletedDateTo.Value);

        // Status and delivery status need a non-empty array: null or empty adds no filter, unlike
        // OperatorGroupIds, where an empty array still filters.
        if (Filters.Status?.Length > 0)
            yield return new StatusReportFilter(Filters.Status);

        if (Filters.DeliveryStatus?.Length > 0)
            yield return new DeliveryStatusReportFilter(Filters.DeliveryStatus);

        if (Filters.CreatedBy != null)
            yield return new CreatedByReportFilter(Filters.CreatedBy.Value);

        if (Filters.NeedsAttention != null)
            yield return new NeedsAttentionReportFilter(Filters.NeedsAttention.Value);
    }

    /// <summary>
    /// The checks run in fixed priority, created date, then schedule time, then completed date, and
    /// the first one set wins. If both CreatedDate and CompletedDate are set, only the created-date
    /// order is returned.
    /// </summary>
    public IOrder<Report> OrderBy()
    {
        // When Orders is null, the null-conditional gives null, which is not equal to true, so
        // control falls through to the next check and finally to the default.
        if (Orders?.CreatedDate.IsSet(out var direction) == true)
            return new CreatedDateReportOrder(direction);

        if (Orders?.ScheduleTime.IsSet(out direction) == true)
            return new ScheduleTimeReportOrder(direction);

        if(Orders?.CompletedDate.IsSet(out direction) == true)
            return new CompletedDateReportOrder(direction);

        // The default is created date with asc set to false.
        return new CreatedDateReportOrder(false);
    }
}
