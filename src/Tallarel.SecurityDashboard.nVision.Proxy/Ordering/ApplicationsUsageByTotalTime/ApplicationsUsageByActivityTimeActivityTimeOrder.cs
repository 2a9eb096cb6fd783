/*
 * Orders process usage rankings by their TotalTime value, a long, in the direction given by the
 * flag. The same-named ordering in this folder requests it descending.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.ApplicationsUsageByTotalTime
{
    public class ApplicationsUsageByActivityTimeActivityTimeOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.ProcessUsageRanking, long>
    {
        public ApplicationsUsageByActivityTimeActivityTimeOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.ProcessUsageRanking, long>> OrderFunc =>
            a => a.TotalTime;
    }
}
