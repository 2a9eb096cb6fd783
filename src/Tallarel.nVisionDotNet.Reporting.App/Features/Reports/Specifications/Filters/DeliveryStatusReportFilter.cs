/*
 * Keeps reports whose delivery status appears in the given array; an empty array matches nothing,
 * so the specification adds this only when non-empty.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

public sealed class DeliveryStatusReportFilter(ReportDeliveryStatus[] status) : IFilter<Report>
{
    public Expression<Func<Report, bool>> Filter => r => status.Contains(r.DeliveryStatus);
}
