/*
 * Sorts reports by scheduled time, passing the asc flag to the base order; used when schedule-time
 * ordering is requested and created-date ordering is not.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Domain.Reports;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Orders;

public sealed class ScheduleTimeReportOrder : AOrder<Report, DateTime>
{
    public ScheduleTimeReportOrder(bool asc) : base(asc) { }

    public override Expression<Func<Report, DateTime>> OrderFunc => r => r.ScheduleTime;
}
