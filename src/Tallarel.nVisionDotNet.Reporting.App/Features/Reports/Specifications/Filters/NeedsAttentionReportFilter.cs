/*
 * Restricts report queries by the NeedsAttention flag: true keeps flagged reports, false keeps the
 * rest, and the value is captured in the returned expression.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

/// <summary>
/// Matches reports whose needs-attention flag has the given value.
/// </summary>
public sealed class NeedsAttentionReportFilter : IFilter<Report>
{
    private readonly bool _needsAttention;

    public NeedsAttentionReportFilter(bool needsAttention) { _needsAttention = needsAttention; }

    public Expression<Func<Report, bool>> Filter => r => r.NeedsAttention == _needsAttention;
}
