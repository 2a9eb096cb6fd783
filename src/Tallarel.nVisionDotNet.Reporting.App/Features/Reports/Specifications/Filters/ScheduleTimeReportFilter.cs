/*
 * Two separate bounds on ScheduleTime, each inclusive, so a report scheduled exactly at a bound
 * passes. Applying both gives a closed range. Applying one leaves the other side open.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

public sealed class ScheduleTimeFromReportFilter : IFilter<Report>
{
    private DateTime _scheduleTimeFrom;

    public ScheduleTimeFromReportFilter(DateTime scheduleTimeFrom) { _scheduleTimeFrom = scheduleTimeFrom; }

    public Expression<Func<Report, bool>> Filter => r => r.ScheduleTime >= _scheduleTimeFrom;
}

public sealed class ScheduleTimeToReportFilter : IFilter<Report>
{
    private DateTime _scheduleTimeTo;

    /// <summary>
    /// The constructor argument becomes the inclusive upper bound.
    /// </summary>
    public ScheduleTimeToReportFilter(DateTime scheduleTimeFrom) { _scheduleTimeTo = scheduleTimeFrom; }

    public Expression<Func<Report, bool>> Filter => r => r.ScheduleTime <= _scheduleTimeTo;
}
