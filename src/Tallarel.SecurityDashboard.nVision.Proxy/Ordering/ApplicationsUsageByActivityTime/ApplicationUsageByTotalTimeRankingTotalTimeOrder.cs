/*
 * Orders application usage rankings by TotalTime, a long, given as an expression tree.
 * ApplicationsUsageByActivityTimeOrdering always requests it descending, so the largest totals
 * come first.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.ApplicationsUsageByActivityTime
{
    public class ApplicationUsageByTotalTimeRankingTotalTimeOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.ApplicationUsageRanking, long>
    {
        public ApplicationUsageByTotalTimeRankingTotalTimeOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.ApplicationUsageRanking, long>> OrderFunc =>
            a => a.TotalTime;
    }
}
