/*
 * Supplies the only order for application usage rankings, TotalTime descending; the class has no
 * column settings, so nothing can change it.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.ApplicationsUsageByActivityTime
{
    public class ApplicationsUsageByActivityTimeOrdering : IOrdering<Tallarel.SecurityDashboard.DomainModel.nVision.ApplicationUsageRanking>
    {
        public IOrder<Tallarel.SecurityDashboard.DomainModel.nVision.ApplicationUsageRanking> AsOrder()
        {
            return new ApplicationUsageByTotalTimeRankingTotalTimeOrder(false);
        }
    }
}
