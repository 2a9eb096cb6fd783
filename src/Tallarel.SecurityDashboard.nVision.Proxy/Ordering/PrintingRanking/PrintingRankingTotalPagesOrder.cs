/*
 * Uses TotalPages as the integer sort key for printing summaries, and the asc flag passed through
 * the base constructor chooses the direction.
 */
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.PrintingRanking
{
    public class PrintingRankingTotalPagesOrder: AOrder<PrintsOutSummary, int>
    {

        public PrintingRankingTotalPagesOrder(bool asc) : base(asc)
        {
        }

        public override Expression<System.Func<PrintsOutSummary, int>> OrderFunc => x => x.TotalPages;
    }
}
