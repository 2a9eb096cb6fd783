namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

/// <summary>
/// Matches reports started the given way, manually or by a schedule.
/// </summary>
public sealed class TriggerReportFilter : IFilter<Report>
{
    private readonly ReportTrigger _trigger;

    public TriggerReportFilter(ReportTrigger trigger) { _trigger = trigger; }

    public Expression<Func<Report, bool>> Filter => r => r.Trigger == _trigger;
}
