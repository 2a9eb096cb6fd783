/*
 * Matches reports that have a completed date on or after the given bound; reports that were never
 * completed are excluded by the null check.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

public sealed class CompletedDateFromReportFilter(DateTime scheduleTimeFrom) : IFilter<Report>
{
    public Expression<Func<Report, bool>> Filter => r
       => r.CompletedDate != null && r.CompletedDate >= scheduleTimeFrom;
}
