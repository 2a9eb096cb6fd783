/*
 * Process usage ranking for the given user ids, group type and application group, as a deferred
 * query that callers can compose.
 */
using Tallarel.SecurityDashboard.DomainModel.nVision;
using System.Linq;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface IProcessesUsageRankingContext
    {
        IQueryable<ProcessUsageRanking> GetProcessesUsageRanking(int[] usersId, string groupType, string applicationGroup);
    }
}
