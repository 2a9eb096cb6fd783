/*
 * Sorts reports by created date, passing the asc flag to the base order; the specification also
 * falls back to this order with asc set to false.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Orders;

public sealed class CreatedDateReportOrder : AOrder<Report, DateTime>
{
    public CreatedDateReportOrder(bool asc) : base(asc) { }

    public override Expression<Func<Report, DateTime>> OrderFunc => r => r.CreatedDate;
}
