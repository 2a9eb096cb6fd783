/*
 * Restricts report queries to one creator: the user id given to the constructor is captured by the
 * returned expression, which a LINQ provider can turn into a query condition.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

/// <summary>
/// Matches reports started by the given user.
/// </summary>
public sealed class CreatedByReportFilter : IFilter<Report>
{
    private readonly int _createdBy;

    public CreatedByReportFilter(int createdBy) { _createdBy = createdBy; }

    public Expression<Func<Report, bool>> Filter => r => r.CreatedBy == _createdBy;
}
