/*
 * Matches reports whose completed date is set and on or before the constructor's value, which acts
 * as an inclusive upper bound.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

public sealed class CompletedDateToReportFilter(DateTime completedDateFrom) : IFilter<Report>
{
    public Expression<Func<Report, bool>> Filter => r
       => r.CompletedDate != null && r.CompletedDate <= completedDateFrom;
}
