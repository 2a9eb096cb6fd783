/*
 * Matches reports whose created date is on or after the given instant, inclusive, as an expression
 * tree a query provider can translate.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

public sealed class CreatedDateFromReportFilter(DateTime createdDateFrom) : IFilter<Report>
{
    public Expression<Func<Report, bool>> Filter => r => r.CreatedDate >= createdDateFrom;
}
