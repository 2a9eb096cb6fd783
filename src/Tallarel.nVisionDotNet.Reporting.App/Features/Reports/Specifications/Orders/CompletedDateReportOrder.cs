/*
 * Sorts reports in two passes, first by whether a completed date exists and then by the date
 * itself, with the asc flag handed to the base order.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Orders;

public sealed class CompletedDateReportOrder : AOrderThenOrder<Report, bool, DateTime?>
{
    public CompletedDateReportOrder(bool asc) : base(asc) { }

    public override Expression<Func<Report, bool>> OrderFunc => r => r.CompletedDate.HasValue;

    public override Expression<Func<Report, DateTime?>> ThenOrderFunc => r => r.CompletedDate;
}
