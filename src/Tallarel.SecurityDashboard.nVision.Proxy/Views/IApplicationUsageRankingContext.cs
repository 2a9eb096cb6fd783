/*
 * Application usage ranking for the given user ids, group type and application group, as a
 * deferred query that callers can still compose.
 */
using System.Linq;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface IApplicationUsageRankingContext
    {
        IQueryable<ApplicationUsageRanking> GetApplicationUsageRanking(int[] usersId, string groupType, string applicationGroup);
    }
}
