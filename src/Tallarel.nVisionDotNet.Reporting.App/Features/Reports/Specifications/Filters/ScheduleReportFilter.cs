/*
 * Restricts reports to those whose ScheduleId equals the id captured at construction, giving one
 * schedule's reports.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

public sealed class ScheduleReportFilter : IFilter<Report>
{
    private Guid _scheduleId;

    public ScheduleReportFilter(Guid scheduleId) { _scheduleId = scheduleId; }

    /// <summary>
    /// The lambda reads the field, so each filter instance compares against its own id.
    /// </summary>
    public Expression<Func<Report, bool>> Filter => r => r.ScheduleId == _scheduleId;
}
