/*
 * Supplies InternetOut as the sort key for bandwidth consumers, and the asc flag passed to the
 * base chooses ascending or descending.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.NetworkUsageRanking
{
    public class NetworkUsageRankingInternetOutOrder : AOrder<BandwidthConsumer, long>
    {
        public NetworkUsageRankingInternetOutOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<BandwidthConsumer, long>> OrderFunc => h => h.InternetOut;
    }
}
