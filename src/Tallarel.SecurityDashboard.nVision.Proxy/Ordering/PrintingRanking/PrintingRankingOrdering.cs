/*
 * Gives printing summaries one fixed ordering, by total pages descending, because the order is
 * built with asc set to false.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.PrintingRanking
{
    public class PrintingRankingOrdering: IOrdering<PrintsOutSummary>
    {
        public IOrder<PrintsOutSummary> AsOrder()
        {
            return new PrintingRankingTotalPagesOrder(false);
        }
    }
}
