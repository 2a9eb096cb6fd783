/*
 * Always returns the process-usage order on TotalTime descending, so the highest totals lead;
 * there are no column settings to override it.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.ApplicationsUsageByTotalTime
{
    public class ApplicationsUsageByActivityTimeOrdering : IOrdering<Tallarel.SecurityDashboard.DomainModel.nVision.ProcessUsageRanking>
    {
        public IOrder<Tallarel.SecurityDashboard.DomainModel.nVision.ProcessUsageRanking> AsOrder()
        {
            return new ApplicationsUsageByActivityTimeActivityTimeOrder(false);
        }
    }
}
