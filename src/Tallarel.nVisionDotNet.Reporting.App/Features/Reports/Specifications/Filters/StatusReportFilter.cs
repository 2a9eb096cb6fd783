/*
 * Matches reports whose GenerationStatus appears in the given array. With an empty array, Contains
 * is false for every report, so nothing matches.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

public sealed class StatusReportFilter : IFilter<Report>
{
    private ReportStatus[] _status;

    public StatusReportFilter(ReportStatus[] status) { _status = status; }

    public Expression<Func<Report, bool>> Filter => r => _status.Contains(r.GenerationStatus);
}
