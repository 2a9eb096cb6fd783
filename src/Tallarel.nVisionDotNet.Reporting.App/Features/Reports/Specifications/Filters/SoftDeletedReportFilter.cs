/*
 * Keeps only reports whose SoftDeleted flag is false. It needs no arguments.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

public sealed class SoftDeletedReportFilter : IFilter<Report>
{
    public Expression<Func<Report, bool>> Filter => r => !r.SoftDeleted;
}
